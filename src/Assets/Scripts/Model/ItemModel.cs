/*
 * Manages a five-slot item bag as a static string array of item IDs, mirrored slot by slot into
 * UserData. Initialize must run before other calls, since it creates the array and loads each
 * slot. Getting an item fills the first empty slot, shows a popup and saves; losing one clears a
 * slot and saves. Combining checks that two different items share the same non-empty
 * afterCompositionItemID from ItemSetting. The remaining methods are test and logging helpers.
 */
using UnityEngine;
using System;

public class ItemModel
{
	/// <summary>
	/// アイテムバッグの最大管理数（固定）
	/// </summary>
	public const int itemBagMaxCount = 5;

	/// <summary>
	/// アイテムバッグの中身を格納する配列
	/// </summary>
	private static string[] itemBag;

	/// <summary>
	/// 配列が空かどうか調べる際に、空の数を確認するための変数
	/// </summary>
	private static int count;

	/// <summary>
	/// 合成するアイテムのIDをStringに置き換える為の変数
	/// </summary>
	private static string compostionItemID;

	/// <summary>
	/// 初期化する
	/// </summary>
    public static void Initialize()
    {
		// 配列の初期化
		itemBag = new string[itemBagMaxCount];
		// データを読み込む
		Load();
	}

    /// <summary>
	/// アイテムバッグの全配列を取得する
	/// 戻り値はstringの配列、中身は入ってるアイテムの固有ID。
	/// </summary>
	public static string[] GetItemBag ()
	{
		// Returns the live array, not a copy, so a caller's writes change the bag directly without
		// going through Save.
		return itemBag;
	}

	/// <summary>
	/// アイテム獲得
	/// </summary>
	/// <param name="itemID">入手するアイテムID</param>
	public static bool UserGetItem (string itemID)
	{
		// 配列を起きかえる
		// 入手可能なアイテム数（空配列の数）を繰り返していく
		for (int i = 0; i < itemBagMaxCount; i++) 
		{
			// 配列が空だったら
			if (String.IsNullOrEmpty (itemBag [i])) 
			{
				// 配列にアイテムIDを格納してもらう
				itemBag [i] = itemID;
				// The popup receives both the ID and the slot index the item landed in.
				EscapeGameManager.ItemGetPopUp (itemID, i);
                Save();
                // Only the first empty slot is filled, and no search is made for the same ID, so a
                // duplicate takes another slot; a full bag returns false and saves nothing.
                return true;
			}
		}
		 

        // 空ではなかったので、falseを返す
        return false;
	}

	/// <summary>
	/// アイテム消失
	/// </summary>
	/// <param name="itemBagNumber">アイテム消失</param>
	public static void UserLostItem (int itemBagNumber)
	{
		// 指定値がバッグ最大数を超えていたらエラーを監視
		if (itemBagNumber >= itemBagMaxCount) {
			// Only the upper bound is checked, so an index of 5 or more is ignored without saving.
			return;
		}

		// 配列を空に設定
		itemBag [itemBagNumber] = null;

        Save();
	}

    /// <summary>
	/// IDでアイテム消失
	/// </summary>
	/// <param name="itemID">削除するアイテムID</param>
	public static void UserLostItemByID (string itemID)
    {
        // Clears only the first slot holding itemID. It writes string.Empty where UserLostItem
        // writes null, and both count as empty for UserGetItem and IsEnableGet.
        for (int i = 0; i < itemBagMaxCount; i++)
        {
            if (itemBag[i] == itemID)
            {
                itemBag[i] = string.Empty;
                break;
            }
        }

        // Saves even when no slot matched.
        Save();
    }

    /// <summary>
    /// アイテムIDから検索
    /// </summary>
    /// <param name="itemID">探しにいくアイテムID</param>
    /// <returns>戻り値はbool false/true</returns>
    public static bool SearchItemID(string itemID)
    {
        // 配列見まわりループ開始
        for (int i = 0; i < itemBagMaxCount; i++)
        {
            // もし配列の中に指定アイテムがいたら
            if (itemBag[i] == itemID)
            {
                return true;
            }
        }

        // 配列の中に指定アイテムがいね～いね～
        return false;
    }

	/// <summary>
	/// 合成用アイテムのIDを探す
	/// </summary>
	/// <returns>アイテムIDが同じならフラグ、アイテムIDが同じじゃなかったらfalse</returns>
	/// <param name="itemA">アイテムA</param>
	/// <param name="itemB">アイテムB</param>
	public static bool IsCompostionItem (string itemA, string itemB)
	{
        // アイテムAとアイテムBのIDが等しいとき
        if (itemA == itemB)
        {
            // Passing the same item ID twice never counts as a combination.
            return false;
        }

        // GetItemData is called again for each check below, so ItemSetting is consulted several
        // times for a single pair.
        Debug.Log(ItemSetting.GetItemData(itemA).afterCompositionItemID + "====================");

        // アイテムA、アイテムBの合成後のアイテムIDが空だったら
        if (String.IsNullOrEmpty(ItemSetting.GetItemData(itemA).afterCompositionItemID) || String.IsNullOrEmpty(ItemSetting.GetItemData(itemB).afterCompositionItemID))
        {
            // True needs both items to name a result and name the same one: if both give result X,
            // the answer is true; if either is empty or they differ, it is false.
            return false;
        }
        else if (ItemSetting.GetItemData(itemA).afterCompositionItemID != ItemSetting.GetItemData(itemB).afterCompositionItemID)
        {
            return false;
        }

        // 配列の中身のIDが等しかったのでtrueを返す

        return true;
    }

	/// <summary>
	/// 合成した際の合成後のアイテムIDを渡す
	/// </summary>
	/// <returns>後合成アイテムのID</returns>
	/// <param name="itemA">アイテムA</param>
	/// <param name="itemB">アイテムB</param>
	public static string GetCompostionItem (string itemA, string itemB)
	{
		// Reads only itemA's result, which equals itemB's whenever IsCompostionItem returned true
		// for the pair; the value is also kept in compostionItemID.
		compostionItemID = ItemSetting.GetItemData (itemA).afterCompositionItemID;
		return compostionItemID;
	}

	/// <summary>
	/// 空き配列があるかどうかの確認
	/// </summary>
	/// <returns>空きがなかったらfalse</returns>
	public static bool IsEnableGet ()
	{
		// count is a static field that adds up from whatever it held before. It is reset only on
		// the true path, and on the false path it is already 0. For example, two empty slots make
		// count 2, which is reset before returning true.
		for (int i = 0; i < itemBagMaxCount; i++) {
			// 配列に空いている枠があったら、countに1足す
			if (String.IsNullOrEmpty (itemBag [i])) {
				count++;
			}
		}
        Debug.Log ("=================" + count);
        // 空いている枠がなかったらfalse
        if (count == 0) 
		{
			return false;
		}

		// 次検証する為に初期化
		count = 0;

		return true;
	}

	/// <summary>
	/// セーブ
	/// </summary>
	private static void Save ()
	{
        // Writes all five slots by index, empty ones included, so a cleared slot also overwrites
        // what was stored for it.
        for (int i = 0; i < itemBagMaxCount; i++)
        {

            UserData.SetItemBagItem(i, itemBag[i]);
        }
    }

    /// <summary>
    /// ロード
    /// </summary>
    private static void Load ()
	{
		for (int i = 0; i < itemBagMaxCount; i++) 
		{
            // Reads each slot's stored value back into the array that Initialize just allocated.
            itemBag[i] = UserData.GetItemBagItem(i);
		}
	}

    /// <summary>
    /// 全て削除
    /// </summary>
    public static void AllDelete()
    {
        // すべて削除
        itemBag = new string[itemBagMaxCount];

        // セーブデータ（空）を呼び出す
        Save();
    }

    /// <summary>
    /// 検証用に初期化
    /// </summary>
    public static void InitializeForUnitTest()
    {
        // 配列の初期化
        itemBag = new string[itemBagMaxCount];
    }

    /// <summary>
    /// アイテムバックにアイテムを５個入れる検証
    /// </summary>
    public static void ItemBagFullForUnitTest()
    {
        // From an empty bag these fill slots 0 to 4 in order, each showing a popup and saving;
        // from a partly filled bag, the later calls return false.
        UserGetItem("testItem");
        UserGetItem("testItem2");
        UserGetItem("testItem3");
        UserGetItem("testItem4");
        UserGetItem("testItem5");
    }

    /// <summary>
    /// アイテムバックから全部削除
    /// </summary>
    public static void ItemBagEmptyForUnitTest()
    {
        // Clears slots 0 to 4 to null, saving after each one.
        UserLostItem(0);
        UserLostItem(1);
        UserLostItem(2);
        UserLostItem(3);
        UserLostItem(4);
    }

    public static void ItemBagOutPut()
    {
        for(int i = 0; i < itemBagMaxCount; i++)
        {
            // Logs the values stored through UserData, while ItemBagOutPut2 logs the in-memory
            // array, so the two can be compared.
            Debug.Log(UserData.GetItemBagItem(i));
        }
    }

    public static void ItemBagOutPut2()
    {
        for (int i = 0; i < itemBagMaxCount; i++)
        {
            Debug.Log(itemBag[i]);
        }
    }
}
