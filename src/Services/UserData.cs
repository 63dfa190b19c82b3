/*
 * Wraps PlayerPrefs with one fixed key per saved item, and builds numbered keys for item-bag slots
 * and gallery images by appending the number, so slot 2 uses ItemBagItem2. Keys that were never
 * written read as an empty string or 0.
 */
using UnityEngine;

/// <summary>
/// セーブデータ（PlayerPrefsに1項目1キーで保存）
/// </summary>
public static class UserData
{
	// フラグ（FlagModel / FlagModel2 / FlagModel3 / CoinFlagModel）
	public static string GetFlagModelData()
	{
		return PlayerPrefs.GetString("FlagModelData", string.Empty);
	}

	public static void SetFlagModelData(string data)
	{
		// Each setter replaces the whole stored value under its key.
		PlayerPrefs.SetString("FlagModelData", data);
	}

	public static string GetFlagModelData2()
	{
		return PlayerPrefs.GetString("FlagModelData2", string.Empty);
	}

	public static void SetFlagModelData2(string data)
	{
		PlayerPrefs.SetString("FlagModelData2", data);
	}

	public static string GetFlagModelData3()
	{
		return PlayerPrefs.GetString("FlagModelData3", string.Empty);
	}

	public static void SetFlagModelData3(string data)
	{
		PlayerPrefs.SetString("FlagModelData3", data);
	}

	public static string GetCoinFlagModelData()
	{
		return PlayerPrefs.GetString("CoinFlagModelData", string.Empty);
	}

	public static void SetCoinFlagModelData(string data)
	{
		PlayerPrefs.SetString("CoinFlagModelData", data);
	}

	// ヒントコインの枚数
	public static int GetCoinNumber()
	{
		return PlayerPrefs.GetInt("CoinNumber", 0);
	}

	public static void SetCoinNumber(int number)
	{
		PlayerPrefs.SetInt("CoinNumber", number);
	}

	// アイテムバッグ（空きはstring.Empty）
	public static string GetItemBagItem(int index)
	{
		// index can be any int, including a negative one, since it only becomes part of the key
		// text.
		return PlayerPrefs.GetString("ItemBagItem" + index, string.Empty);
	}

	public static void SetItemBagItem(int index, string itemID)
	{
		PlayerPrefs.SetString("ItemBagItem" + index, itemID);
	}

	// 今いる部屋（なければ""）
	public static string GetRoomName()
	{
		return PlayerPrefs.GetString("RoomName", string.Empty);
	}

	public static void SetRoomName(string roomName)
	{
		PlayerPrefs.SetString("RoomName", roomName);
	}

	// ギャラリー画像の解放
	public static void SetGalleryImageEnable(int number)
	{
		// Unlocking stores 1, and IsEnableGalleryImage counts only exactly 1 as unlocked.
		PlayerPrefs.SetInt("GalleryImage" + number, 1);
	}

	public static bool IsEnableGalleryImage(int number)
	{
		return PlayerPrefs.GetInt("GalleryImage" + number, 0) == 1;
	}

	// ゲームを始めたか（1 = 始めた）
	public static int GetGameStarFlag()
	{
		// A save that never set this reads 0; other numbers pass through unchanged.
		return PlayerPrefs.GetInt("GameStarFlag", 0);
	}

	public static void SetGameStarFlag(int flag)
	{
		PlayerPrefs.SetInt("GameStarFlag", flag);
	}
}
