/*
 * Stores progress flags as a static list of set keys, loaded lazily from a comma-separated string
 * in UserData and fully rewritten after each change. SetFlag and GetFlag each call Initialize
 * first, so the first access of either triggers the load. AllDelete replaces the list and clears
 * storage without rerunning the load.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlagModel {
	/// <summary>
	/// The integers, not the names, are saved, so existing values must stay fixed for old saves to
	/// read the same flags. Besides Test = 1, values run from 2000 to 2087.
	/// </summary>
	public enum Key {
		Test = 1,
		GetIronRodAtFlow = 2000,
		GetRoundWoodFlow = 2001,
		UseDoanobuFlow = 2002,
		FirstBirdOpenFlow = 2003,
		GetHasamiFlow = 2004,
		UseHasamiFlow = 2005,
		GetKagiFlow = 2006,
		OpenBoxFlow = 2007,
		UseKagi1Flow = 2008,
		GetBlueWoodFlow = 2009,
		GetRedWoodFlow = 2010,
		GetMatchFlow = 2011,
		GetlongRodFlow = 2012,
		UselongRodFlow = 2013,
		UseWhiteClothFlow = 2014,
		UseMatchFlow = 2015,
		UseTetsunoTsumamiFlow = 2016,
		GetHashigoFlow = 2017,
		UseHashigoFlow = 2018,
		SolutionNankinnFlow = 2019,
		GetNeedleCossionFlow = 2020,
		UseNeedleCossionFlow = 2021,
		GetTomeguFlowFlow = 2022,
		UseDriverFlow = 2023,
		GetAburasashiFlow = 2024,
		OpenDriverDoorFlow = 2025,
		OpenSmallBoxFlow = 2026,
		GetSmallBoxKeyFlow = 2027,
		UseSmallBoxKeyFlow = 2028,
		GetBlueRingFlow = 2029,
		OutKaigaFlow = 2030,
		GetRedRingFlow = 2031,
		FallIronPrate = 2032,
		GetIronPrate = 2033,
		UseDriverFlowInFujin = 2034,
		UseIronPrate = 2035,
		UseRedFlow = 2036,
		UseBlueFlow = 2037,
		SoluitionRingBoxFlow = 2038,
		OpenForSyuinDoorFlow = 2039,
		LookPicture = 2040,
		GetNejimakiFlow = 2041,
		OpenChairFlow = 2042,
		GetBaru = 2043,
		UseNejimakiFlow = 2044,
		ClearNejimakiFlow = 2045,
		GetRedBallFlow = 2046,
		UseBaruFlow = 2047,
		GetBlueBallFlow = 2048,
		SolutionKinkoFlow = 2049,
		GetKey3oFlow = 2050,
		UseKey3Flow = 2051,
		SolutionHakoFlow = 2052,
		GetTetsunoTsumami = 2053,
		UseRedBoardFlow = 2054,
		UseBlueBoardFlow = 2055,
		GetKeyxFlow = 2056,
		UseHasamiFlowForKamikire = 2057,
		UseRedBallFlow = 2058,
		UseBlueBallFlow = 2059,
		FireFlow = 2060,
		Story1 = 2061,
		Story2 = 2062,
		Story3 = 2063,
		Story4 = 2064,
		Story5 = 2065,
		Story6 = 2066,
		Story7 = 2067,
		Story8 = 2068,
		TapText1 = 2069,
		TapText2 = 2070,
		TapText3 = 2071,
		TapText4 = 2072,
		TapText5 = 2073,
		TapText6 = 2074,
		TapText7 = 2075,
		TapText8 = 2076,
		TapText9 = 2077,
		TapText10 = 2078,
		TapText11 = 2079,
		TapText12 = 2080,
		TapText13 = 2081,
		TapText14 = 2082,
		AburasashiFlow = 2083,
		FallWallPicture = 2084,
		PictureFallAnimationFlow = 2085,
		Nejiwaku = 2086,
		RingSet = 2087
	}


	/// <summary>
	/// フラグの立っている物を記録しておく
	/// </summary>
	private static List<Key> flagList;
	/// <summary>
	/// 初期化しているかどうか
	/// </summary>
	private static bool isInitialized = false; 

	/// <summary>
	/// Guarded by isInitialized, so storage is parsed once and later changes reach it only through
	/// Save.
	/// </summary>
	private static void Initialize () {
		if (isInitialized) {
			return;
		}
		flagList = new List<Key>();

		// A null or empty stored string leaves an empty list and still marks initialization done.
		string stringArray = UserData.GetFlagModelData ();
		if (string.IsNullOrEmpty (stringArray)) {
			isInitialized = true;
			return;
		}

		// e.g. "2000,2005," splits into 2000, 2005 and an empty last piece, which the check below
		// skips.
		string[] splitFlagModel = stringArray.Split (',');

		foreach (string splitFlagKey in splitFlagModel) {
			if(string.IsNullOrEmpty(splitFlagKey)) {
				continue;
			}

			// A piece that is not an integer throws and is dropped. Any parsed integer is
			// accepted, even one that no Key names.
			try {
				flagList.Add ((Key)int.Parse(splitFlagKey));
			} catch (System.Exception e) {
			}
		}

		isInitialized = true;
	}

	/// <summary>
	/// A true flag adds the key only if absent, and false removes it. Both paths end in Save, so
	/// every call writes the full string.
	/// </summary>
	public static void SetFlag(Key key, bool flag) {
		Initialize ();
		if (flag) {
			if (flagList.IndexOf(key) == -1) {
				flagList.Add (key);
			}
		}
		else {
			flagList.Remove (key);
		}
		Save ();
	}

	/// <summary>
	/// True only if the key was set and not cleared since, found by a linear search of the list.
	/// </summary>
	public static bool GetFlag(Key key) {
		Initialize ();
		return flagList.IndexOf (key) != -1;
	}

	/// <summary>
	/// Writes each key's integer followed by a comma, in list order, which is the order the keys
	/// were set.
	/// </summary>
	private static void Save() {
		string flagArray = string.Empty;
		foreach (Key flag in flagList) {
			flagArray += (int)flag + ",";
		}
		UserData.SetFlagModelData (flagArray);
	}

	/// <summary>
	/// isInitialized stays true, so the empty list is used as is and not reloaded from storage.
	/// </summary>
	public static void AllDelete() {
		flagList = new List<Key>();
		UserData.SetFlagModelData (string.Empty);
	}

	/// <summary>
	/// Sets, clears and sets Test again through SetFlag and logs a colored mark for each step. Each
	/// step saves to UserData.
	/// </summary>
	public static void UnitTest() {
		string returnString = string.Empty;

		/***************************************************************************
		* 初期値の確認
		***************************************************************************/

		Initialize ();
		returnString += "Initialize()後のTestフラグの状態：" + GetFlag (Key.Test) + "\n";

		/***************************************************************************
		* Testフラグを立てられるか
		***************************************************************************/
		// 二連でSetFlagを回しても大丈夫か
		flagList.Remove (Key.Test);

		SetFlag (Key.Test, true);
		returnString += "Testフラグを立てられるか：" + IsEqual(GetFlag(Key.Test), true) + "\n";

		SetFlag (Key.Test, false);
		returnString += "Testフラグを消せるか：" + IsEqual(GetFlag(Key.Test), false) + "\n";

		SetFlag (Key.Test, true);
		returnString += "Testフラグをまた立てられるか：" + IsEqual(GetFlag(Key.Test), true) + "\n";

		// Ends with Test cleared, so the run leaves no Test flag in the save.
		SetFlag (Key.Test, false);


		Debug.Log (returnString);
	}


	/// <summary>
	/// Compares ToString text, so both booleans become "True" or "False" before matching. Null on
	/// either side fails.
	/// </summary>
	private static string IsEqual(object a, object b) {
		if (a == null || b == null) {
			return "<color=red>×</color>";
		} else if (a.ToString () == b.ToString ()) {
			return "<color=green>●</color>";
		} else {
			return "<color=red>×</color> " + a + " " + b;
		}
	}
}
