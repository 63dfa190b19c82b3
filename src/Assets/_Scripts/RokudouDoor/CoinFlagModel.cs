/*
 * Keeps a persistent set of coin hint flags as a static list of set keys. The list is loaded
 * lazily from a comma-separated string in UserData and written back in full after every change.
 * Every public read or write calls Initialize first, so callers need no setup call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinFlagModel : MonoBehaviour {
	/// <summary>
	/// The integers are what gets stored. Existing values must stay fixed or saved flags stop
	/// matching. AlreadyHint1 to AlreadyHint50 run from 1000 to 1049.
	/// </summary>
	public enum Key {
		Test = 1,
		/// <summary>
		/// コインのヒントを取得済みかどうか
		/// </summary>
		AlreadyHint1 = 1000,
		AlreadyHint2 = 1001,
		AlreadyHint3 = 1002,
		AlreadyHint4 = 1003,
		AlreadyHint5 = 1004,
		AlreadyHint6 = 1005,
		AlreadyHint7 = 1006,
		AlreadyHint8 = 1007,
		AlreadyHint9 = 1008,
		AlreadyHint10 = 1009,
		AlreadyHint11 = 1010,
		AlreadyHint12 = 1011,
		AlreadyHint13 = 1012,
		AlreadyHint14 = 1013,
		AlreadyHint15 = 1014,
		AlreadyHint16 = 1015,
		AlreadyHint17 = 1016,
		AlreadyHint18 = 1017,
		AlreadyHint19 = 1018,
		AlreadyHint20 = 1019,
		AlreadyHint21 = 1020,
		AlreadyHint22 = 1021,
		AlreadyHint23 = 1022,
		AlreadyHint24 = 1023,
		AlreadyHint25 = 1024,
		AlreadyHint26 = 1025,
		AlreadyHint27 = 1026,
		AlreadyHint28 = 1027,
		AlreadyHint29 = 1028,
		AlreadyHint30 = 1029,
		AlreadyHint31 = 1030,
		AlreadyHint32 = 1031,
		AlreadyHint33 = 1032,
		AlreadyHint34 = 1033,
		AlreadyHint35 = 1034,
		AlreadyHint36 = 1035,
		AlreadyHint37 = 1036,
		AlreadyHint38 = 1037,
		AlreadyHint39 = 1038,
		AlreadyHint40 = 1039,
		AlreadyHint41 = 1040,
		AlreadyHint42 = 1041,
		AlreadyHint43 = 1042,
		AlreadyHint44 = 1043,
		AlreadyHint45 = 1044,
		AlreadyHint46 = 1045,
		AlreadyHint47 = 1046,
		AlreadyHint48 = 1047,
		AlreadyHint49 = 1048,
		AlreadyHint50 = 1049,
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
	/// The body runs once per process. The flag is also set on the empty-string path, so an empty
	/// save is not reread.
	/// </summary>
	private static void Initialize () {
		if (isInitialized) {
			return;
		}
		flagList = new List<Key>();

		string stringArray = UserData.GetCoinFlagModelData ();
		if (string.IsNullOrEmpty (stringArray)) {
			isInitialized = true;
			return;
		}

		// Empty pieces, such as the one after the trailing comma that Save writes, are skipped
		// below.
		string[] splitFlagModel = stringArray.Split (',');

		foreach (string splitFlagKey in splitFlagModel) {
			if(string.IsNullOrEmpty(splitFlagKey)) {
				continue;
			}

			// A piece that fails int.Parse is dropped silently, and the remaining pieces still
			// load.
			try {
				flagList.Add ((Key)int.Parse(splitFlagKey));
			} catch (System.Exception e) {
			}
		}

		isInitialized = true;
	}

	/// <summary>
	/// Adding checks for an existing entry, so the list holds each key at most once. Removing an
	/// unset key changes nothing, yet Save still runs.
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

	public static bool GetFlag(Key key) {
		Initialize ();
		return flagList.IndexOf (key) != -1;
	}

	/// <summary>
	/// Rebuilds the whole string each time with a comma after every value, e.g. keys 1000 and 1002
	/// give "1000,1002,".
	/// </summary>
	private static void Save() {
		string flagArray = string.Empty;
		foreach (Key flag in flagList) {
			flagArray += (int)flag + ",";
		}
		UserData.SetCoinFlagModelData (flagArray);
	}

	public static void AllDelete() {
		Debug.Log ("とおってはいけない");
		flagList = new List<Key>();
		UserData.SetCoinFlagModelData (string.Empty);
	}

	/// <summary>
	/// Logs a pass or fail mark for setting, clearing and setting Test again. Removing Test first
	/// makes the starting state known.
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

		SetFlag (Key.Test, false);


		Debug.Log (returnString);
	}


	/// <summary>
	/// Compares ToString text, so two booleans match as "True" or "False". A null on either side is
	/// always a fail.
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
