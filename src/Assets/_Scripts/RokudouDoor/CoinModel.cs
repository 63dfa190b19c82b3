/*
 * Tracks the player's coin count in a static field mirrored to UserData. It also answers
 * coin-related flag questions by delegating to FlagModel3 and CoinFlagModel. The count is read
 * from storage only by Initialize, and each change through UserGetCoin, UserLostCoin or AllDelete
 * is saved at once. Hint IDs 1 to 50 are mapped by two switch statements onto the AlreadyHint keys
 * of CoinFlagModel, which persists them itself.
 */
using UnityEngine;

public class CoinModel : MonoBehaviour {
	/// <summary>
	/// 所持しているコインの数
	/// </summary>
	private static int coinCount = 0;

	/// <summary>
	/// Must run before the count is used. Until then coinCount is 0, so a UserGetCoin before it
	/// would save 0 plus the gain over the stored value.
	/// </summary>
	public static void Initialize () {		
		Load ();
	}

	/// <summary>
	/// コインの数を返す
	/// </summary>
	public static int GetCoinCount() {
		// Returns the cached value without rereading UserData.
		return coinCount;
	}

	/// <summary>
	/// 引数個数のコインを付与
	/// </summary>
	public static void UserGetCoin(int count = 1) {
		// With the default of 1, one coin is added, and the new total is saved immediately.
		coinCount += count;
		Save ();
	}

	/// <summary>
	/// 処理に使うコインを引いていく
	/// </summary>
	public static void UserLostCoin(int count) {
		// Subtracts with no lower bound, e.g. 2 coins minus 3 leaves -1. IsAbleUseCoin tells
		// whether the count covers the cost.
		coinCount -= count;
		Save ();
	}

	/// <summary>
	/// 指定数のコインを所持しているかどうか
	/// </summary>
	public static bool IsAbleUseCoin(int count) {
		// Equal counts pass: holding 3 and asking for 3 returns true.
		if (GetCoinCount () < count) {
			return false;
		}
		return true;
	}


	private static void Save () {
        // Any exception from UserData is swallowed, so the in-memory count keeps its change even
        // if storing it failed.
        try {
            UserData.SetCoinNumber(coinCount);
        } catch (System.Exception e) {
        }
    }

	/// <summary>
	/// Overwrites the cached count with the stored one, discarding any change made without Save.
	/// </summary>
	private static void Load() {
		coinCount = UserData.GetCoinNumber();
	}

	/// <summary>
	/// Resets the count and saves zero, unlike CoinEmptyForUnitTest, which leaves storage
	/// untouched.
	/// </summary>
	public static void AllDelete() {
		coinCount = 0;
		Save ();
	}
	/// <summary>
	/// Shared static scratch counter for ConpleteJurge, reset at the start of each call.
	/// </summary>
	static int count;
	static int index;
	/// <summary>
	/// Returns how many of the four FlagModel3 keys Coin1 to Coin4 are not set, e.g. Coin1 and
	/// Coin3 set gives 4 - 2 = 2. Zero means all four are set.
	/// </summary>
	public static int ConpleteJurge(){
		count = 0;

		if (FlagModel3.GetFlag (FlagModel3.Key.Coin1)) {
			count ++;
		}
		if (FlagModel3.GetFlag (FlagModel3.Key.Coin2)) {
			count ++;
		}
		if (FlagModel3.GetFlag (FlagModel3.Key.Coin3)) {
			count ++;
		}
		if (FlagModel3.GetFlag (FlagModel3.Key.Coin4)) {
			count ++;
		}
		// The fixed 4 matches the four keys checked above, so adding a coin key means changing
		// both.
		return 4 - count;
	}

	/// <summary>
	/// Sets the flag for hintID, whose key value is hintID + 999, e.g. 7 maps to AlreadyHint7 =
	/// 1006. IDs outside 1 to 50 match no case and do nothing. CoinFlagModel.SetFlag saves each
	/// set.
	/// </summary>
	public static void AddAlreadyGetHint(int hintID){
		// Each ID has its own case, so a new hint needs a new CoinFlagModel key plus a case here
		// and in IsAlreadyHint.
		switch(hintID){
		case 1:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint1, true);
			Debug.Log ("これだ");
			break;

		case 2:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint2, true);
			break;

		case 3:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint3, true);
			break;

		case 4:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint4, true);
			break;

		case 5:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint5, true);
			break;

		case 6:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint6, true);
			break;

		case 7:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint7, true);
			break;

		case 8:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint8, true);
			break;

		case 9:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint9, true);
			break;

		case 10:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint10, true);
			break;

		case 11:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint11, true);
			break;

		case 12:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint12, true);
			break;

		case 13:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint13, true);
			break;

		case 14:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint14, true);
			break;

		case 15:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint15, true);
			break;

		case 16:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint16, true);
			break;

		case 17:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint17, true);
			break;

		case 18:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint18, true);
			break;

		case 19:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint19, true);
			break;

		case 20:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint20, true);
			break;

		case 21:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint21, true);
			break;

		case 22:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint22, true);
			break;

		case 23:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint23, true);
			break;

		case 24:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint24, true);
			break;

		case 25:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint25, true);
			break;

		case 26:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint26, true);
			break;

		case 27:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint27, true);
			break;

		case 28:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint28, true);
			break;

		case 29:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint29, true);
			break;

		case 30:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint30, true);
			break;

		case 31:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint31, true);
			break;

		case 32:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint32, true);
			break;

		case 33:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint33, true);
			break;

		case 34:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint34, true);
			break;

		case 35:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint35, true);
			break;

		case 36:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint36, true);
			break;

		case 37:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint37, true);
			break;

		case 38:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint38, true);
			break;

		case 39:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint39, true);
			break;

		case 40:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint40, true);
			break;

		case 41:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint41, true);
			break;

		case 42:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint42, true);
			break;

		case 43:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint43, true);
			break;

		case 44:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint44, true);
			break;

		case 45:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint45, true);
			break;

		case 46:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint46, true);
			break;

		case 47:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint47, true);
			break;

		case 48:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint48, true);
			break;

		case 49:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint49, true);
			break;

		case 50:
			CoinFlagModel.SetFlag (CoinFlagModel.Key.AlreadyHint50, true);
			break;
		}
	}

	/// <summary>
	/// Reports whether the hint for hintID has been flagged, using the same 1 to 50 mapping as
	/// AddAlreadyGetHint.
	/// </summary>
	public static bool IsAlreadyHint(int hintID){
		// When HintSetting.isEnableAllHint is true, every ID counts as obtained, even one outside
		// 1 to 50, and no flag is read.
		if (HintSetting.isEnableAllHint) {
			return true;
		}
		switch (hintID) {
		case 1:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint1);
		case 2:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint2);
		case 3:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint3);
		case 4:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint4);
		case 5:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint5);
		case 6:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint6);
		case 7:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint7);
		case 8:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint8);
		case 9:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint9);
		case 10:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint10);
		case 11:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint11);
		case 12:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint12);
		case 13:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint13);
		case 14:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint14);
		case 15:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint15);
		case 16:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint16);
		case 17:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint17);
		case 18:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint18);
		case 19:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint19);
		case 20:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint20);
		case 21:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint21);
		case 22:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint22);
		case 23:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint23);
		case 24:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint24);
		case 25:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint25);
		case 26:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint26);
		case 27:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint27);
		case 28:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint28);
		case 29:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint29);
		case 30:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint30);
		case 31:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint31);
		case 32:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint32);
		case 33:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint33);
		case 34:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint34);
		case 35:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint35);
		case 36:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint36);
		case 37:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint37);
		case 38:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint38);
		case 39:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint39);
		case 40:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint40);
		case 41:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint41);
		case 42:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint42);
		case 43:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint43);
		case 44:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint44);
		case 45:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint45);
		case 46:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint46);
		case 47:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint47);
		case 48:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint48);
		case 49:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint49);
		case 50:
			return CoinFlagModel.GetFlag (CoinFlagModel.Key.AlreadyHint50);
		}
		// Reached only for IDs with no case, such as 0 or 51.
		return false;
	}

	/// <summary>
	/// Zeroes the in-memory count without saving, so a later Initialize restores the stored value.
	/// </summary>
	public static void CoinEmptyForUnitTest() {
		coinCount = 0;
	}
}
