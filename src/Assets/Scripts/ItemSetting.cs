/*
 * Keeps a fixed, in-memory table of the escape game's inventory items and hands out per-item
 * records built from it. The static dictionary in ItemSetting maps each item ID string to an
 * ItemSettingBase entry. Each entry holds a display name, an image name, the two IDs used for
 * combining items, and two click callbacks. GetItemData copies one entry into a new RealItemData,
 * while GetItemDataList hands out the table itself. Every callback starts a one-step event through
 * EscapeGameManager.StartEvent, passing a single comma-separated string that begins with TextView
 * and setting clickWaitFlag to true. The table is built once, on first use of the class, and is
 * shared by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members of this component are static, so the table and both lookup methods are reached
/// through the class name and need no ItemSetting instance in the scene. An item that can be
/// combined names its partner in compositionPartnerItemID and the resulting item in
/// afterCompositionItemID. Partners list each other and the same result: Tetsunobou1 and Maruiki
/// give Doanobu, and NeedleCossion and Tomegu give driver. Items that combine with nothing,
/// including both result items, carry string.Empty in both fields. Aburasashi and Aburasashi2 share
/// the image name Aburasashi, and the Hashigo click callback writes a Debug.Log line before
/// starting its event.
/// </summary>
public class ItemSetting : MonoBehaviour
{
    //オブジェクトを作成する時に保存したいデータ
    static Dictionary<string, ItemSettingBase> itemSetting = new Dictionary<string, ItemSettingBase>
    {
        //一回目写真
        { "Tetsunobou1",                                   new ItemSettingBase { name = "鉄の棒",         afterCompositionItemID = "Doanobu", compositionPartnerItemID = "Maruiki", imageName = "ironRod", clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,あら鉄の棒だわ,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鉄の棒のようですね。,レオーネ,hohoemi", clickWaitFlag = true } }); }}
        },

        { "Maruiki",                                       new ItemSettingBase { name = "丸い木",         afterCompositionItemID = "Doanobu", compositionPartnerItemID = "Tetsunobou1", imageName = "roundWood" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,なんだ丸い木か,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,中央に穴が開いてるようですよ。,レオーネ,warai" , clickWaitFlag = true} }); }}
        },
        //三回目写真
        { "Doanobu",                                       new ItemSettingBase { name = "ドアノブ", afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "doorknob" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ドアノブじゃないの,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鉄の棒と丸い木を合わせたドアノブです。,レオーネ,joke", clickWaitFlag = true } }); }}
        },
        //カニ写真
        { "Hasami",                                        new ItemSettingBase { name = "ハサミ",         afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "cheliped" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ハサミね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,よく切れそうなハサミですね。,レオーネ,warai", clickWaitFlag = true } }); }}
        },

        { "Kagi1",                                         new ItemSettingBase { name = "鍵1",            afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "key" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鍵ね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,一体どこの鍵なのでしょう？,レオーネ,huuum"  , clickWaitFlag = true} }); }}
        },

        { "Kinoita1",                                      new ItemSettingBase { name = "木の板1",        afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "woodBoardRed" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,いたね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,板には花の模様が描かれています。,レオーネ,warai", clickWaitFlag = true } }); }}
        },

        { "Kinoita2",                                      new ItemSettingBase { name = "木の板2",        afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "woodBoardBlue" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,青いいたね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,板には花の模様が描かれています。,レオーネ,warai", clickWaitFlag = true } }); }}
        },

        { "match",                                         new ItemSettingBase { name = "マッチ",         afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "match" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,マッチとな,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,マッチでございます。,レオーネ,hohoemi", clickWaitFlag = true } }); }}
        },
        //六回目オブジェクト
        { "EnongaiBou",                                    new ItemSettingBase { name = "柄の長い棒",     afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "longRod" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,長い棒だ,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,先に返しが付いた細長い棒です。,レオーネ,hohoemi", clickWaitFlag = true } }); }}
        },

        { "ShirokijinoNuno",                               new ItemSettingBase { name = "白生地の布",     afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "whiteCloth"  , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,白い布ね,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data =  "TextView,真っ白な布です。,レオーネ,hohoemi", clickWaitFlag = true } }); }}
        },

        { "TetsunoTsumami",                                new ItemSettingBase { name = "鉄のつまみ",     afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "ironControl", clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鉄のつまみよ,マリー,hohoemi", clickWaitFlag = true } });},
           clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,小さな鉄のつまみのようですね……。,レオーネ,huuum" , clickWaitFlag = true } }); } }
        },
        //一個目アイコン
        { "Hashigo",                                       new ItemSettingBase { name = "はしご",         afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "Hashigo" , clickActionPopup = () => { Debug.Log("とおってる");EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,はしごね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ハシゴです。\n運ぶのに難儀しますね。,レオーネ,tere", clickWaitFlag = true } }); }}
        },
        //四回目写真
        { "NeedleCossion",                                 new ItemSettingBase { name = "ニードルクッション",     afterCompositionItemID = "driver", compositionPartnerItemID = "Tomegu", imageName = "NeedleCossion" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,クッションよ,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,おや？\n裏に穴が開いているようですね。,レオーネ,warai" , clickWaitFlag = true } }); }}
        },

        { "Tomegu",                                        new ItemSettingBase { name = "刺繍枠止め具",   afterCompositionItemID = "driver", compositionPartnerItemID = "NeedleCossion", imageName = "Tomegu" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,止め具ね,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,刺繍枠から抜き取った止め具です。,レオーネ,joke" , clickWaitFlag = true } }); }}
        },
        //ドライバー
        { "driver",                                        new ItemSettingBase { name = "ドライバー",     afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "driver", clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ドライバー,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,可愛らしいドライバーですね。,レオーネ,warai", clickWaitFlag = true } }); }}
        },

        { "Aburasashi",                                    new ItemSettingBase { name = "油差し（中身なし）",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "Aburasashi" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,油差し（中身なし）,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,この油差し、中身が入っていないようですね。,レオーネ,ikari" , clickWaitFlag = true } }); }}
        },

        { "Aburasashi2",                                   new ItemSettingBase { name = "油差し",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "Aburasashi" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,油差し,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,中に油が入っているので、使えますよ。,レオーネ,hohoemi" , clickWaitFlag = true } }); }}
        },
        //小さな鍵
        { "smallKey",                                      new ItemSettingBase { name = "小さな鍵",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "smallKey" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,小さな鍵,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,小さくて可愛らしい鍵ですね,レオーネ,warai" , clickWaitFlag = true } }); }}
        },
        //青色の輪
        { "blueRing",                                      new ItemSettingBase { name = "青色の指輪"  ,  afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "blueRing" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,青色の指輪,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,青く輝く指輪です。,レオーネ,joke" , clickWaitFlag = true } }); }}
        },
        //赤色の輪
        { "redRing",                                       new ItemSettingBase { name = "赤色の指輪"  ,  afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "redRing" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,赤色の指輪,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,赤く輝く指輪です。,レオーネ,hohoemi" , clickWaitFlag = true } }); }}
        },
        //鉄の板
        { "ironBoard",                                     new ItemSettingBase { name = "鉄の板",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "ironBoard" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鉄の板,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,おや？\n何か書いてあるようですね。,レオーネ,ikari" , clickWaitFlag = true } }); }}
        },
        //鍵２
        { "key2",                                          new ItemSettingBase { name = "鍵2",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "key2" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鍵2,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,はて……。\nこの鍵はどこのだったかな？,レオーネ,huuum" , clickWaitFlag = true } }); }}
        },
        //ネジまき
        { "nejimaki",                                      new ItemSettingBase { name = "ネジ巻き",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "nejimaki" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ネジ巻き,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,とっても可愛いネジ巻きですね。,レオーネ,warai" , clickWaitFlag = true } }); }}
        },

        { "baru",                                          new ItemSettingBase { name = "バール",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "baru" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,バール,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,バールです。,レオーネ,joke" , clickWaitFlag = true } }); }}
        },
        //赤い玉
        { "redBall",                                       new ItemSettingBase { name = "赤い玉",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "redBall" ,clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,赤い玉,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,小さな赤い玉です。,レオーネ,hohoemi", clickWaitFlag = true } }); }}
        },
        //青い玉
        { "blueBall",                                      new ItemSettingBase { name = "青い玉",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "blueBall" , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,青い玉,マリー,hohoemi", clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,小さな青い玉です。,レオーネ,warai" , clickWaitFlag = true } }); }}
        },
        //鍵３
        { "key3",                                          new ItemSettingBase { name = "鍵3",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "key3"   , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,鍵3,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,これは……。\nとても懐かしい鍵です。,レオーネ,hannaki", clickWaitFlag = true } }); }}
        },

        { "rope",                                          new ItemSettingBase { name = "ロープ",   afterCompositionItemID = string.Empty, compositionPartnerItemID = string.Empty, imageName = "rope"  , clickActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,ロープ,マリー,hohoemi" , clickWaitFlag = true } });},
            clickExplainActionPopup = () => { EscapeGameManager.StartEvent(new EventData[] { new EventData { data = "TextView,とっても丈夫な縄ね。\n長さも結構あるみたい！,マリー,withWarai" , clickWaitFlag = true } }); }}
        },
    };

    /// <summary>
    /// アイテムIDからマスターデータを取得する
    /// </summary>
    /// <param name="itemID">アイテムID</param>
    /// <returns></returns>
    public static RealItemData GetItemData(string itemID)
    {
        // Reads the entry with the dictionary indexer, so there is no fallback item. An ID missing
        // from the table throws KeyNotFoundException, and a null ID throws ArgumentNullException,
        // before any record is returned. The same key is looked up once for each of the six copied
        // fields. For example, GetItemData("Maruiki") yields a record with afterCompositionItemID
        // "Doanobu", compositionPartnerItemID "Tetsunobou1", imageName "roundWood" and both of
        // that entry's callbacks. ItemID is not assigned in this initializer, so it stays null on
        // the returned record unless the caller sets it afterwards. Keys are case-sensitive
        // strings, so "Match" would not find the "match" entry.
        var itemData = new RealItemData()
        {
            name = itemSetting[itemID].name,
            afterCompositionItemID = itemSetting[itemID].afterCompositionItemID,
            compositionPartnerItemID = itemSetting[itemID].compositionPartnerItemID,
            imageName = itemSetting[itemID].imageName,
            clickActionPopup = itemSetting[itemID].clickActionPopup,
            clickExplainActionPopup = itemSetting[itemID].clickExplainActionPopup,
        };

        // A new RealItemData is built on every call, so reassigning fields on the returned record
        // leaves the table and other records untouched. The strings and the two Action delegates
        // are the same references held by the table entry. Invoking a callback on the copy
        // therefore runs exactly the lambda written in the table, and two records for the same ID
        // share those delegate instances. Because only references are copied, a later change made
        // to the table entry through GetItemDataList is not seen by records already returned; it
        // is seen by records made after it.
        return itemData;
    }

    /// <summary>
    /// Returns the whole item table, keyed by item ID, for callers that need to walk every item
    /// instead of fetching one by its ID. Entries come back as ItemSettingBase rather than
    /// RealItemData, so there is no ItemID field on them. Each ID appears only as its dictionary
    /// key.
    /// </summary>
    public static Dictionary<string, ItemSettingBase> GetItemDataList()
    {
        // The static field itself is returned, not a copy. Adding, removing or replacing entries
        // through this reference changes the table for the rest of the program's life. So does
        // setting fields on an ItemSettingBase value, which is a class and is shared by reference.
        // Either change alters what every later GetItemData call and every other holder of this
        // dictionary sees.
        return itemSetting;
    }
}

/// <summary>
/// Holds one item's fixed settings as public fields, filled by object initializers in ItemSetting's
/// table. The dictionary key, not any field here, carries the item ID. The two callbacks default to
/// empty lambdas, so an instance that never sets them can still be invoked without a null check, as
/// long as nobody assigns null. Every entry in the table assigns both callbacks anyway, each one
/// starting a TextView event. Combining reads afterCompositionItemID and compositionPartnerItemID
/// together. In the table, string.Empty in both fields marks an item with no partner.
/// </summary>
public class ItemSettingBase
{
    /// <summary>
    /// アイテムの名前
    /// </summary>
    public string name;

    /// <summary>
    /// 合成後のアイテムID
    /// </summary>
    public string afterCompositionItemID;

    /// <summary>
    /// 合成対象のアイテムID
    /// </summary>
    public string compositionPartnerItemID;

    /// <summary>
    /// アイテムに反映させるnormalImage
    /// </summary>
    public string imageName;

    /// <summary>
    /// クリック時のポップアップ表示
    /// </summary>
    public Action clickActionPopup = () => { return; };

    /// <summary>
    /// 説明書きのクリック時のポップアップ表示
    /// </summary>
    public Action clickExplainActionPopup = () => { return; };
}


/// <summary>
/// Per-request copy of one item's settings, handed out by GetItemData, with the same six fields as
/// ItemSettingBase plus ItemID. GetItemData leaves ItemID unset, so code that needs the ID on the
/// record must assign it after the call, for example the same string that was passed as itemID. The
/// callback fields again default to empty lambdas, but GetItemData always overwrites both with the
/// table's delegates. A record obtained from it therefore runs that item's TextView events when
/// invoked.
/// </summary>
public class RealItemData
{
    /// <summary>
    /// アイテムID
    /// </summary>
    public string ItemID;
    /// <summary>
    /// アイテムの名前
    /// </summary>
    public string name;

    /// <summary>
    /// 合成後のアイテムID
    /// </summary>
    public string afterCompositionItemID;

    /// <summary>
    /// 合成対象のアイテムID
    /// </summary>
    public string compositionPartnerItemID;

    /// <summary>
    /// アイテムに反映させるnormalImage
    /// </summary>
    public string imageName;

    /// <summary>
    /// クリック時のポップアップ表示
    /// </summary>
    public Action clickActionPopup = () => { return; };

    /// <summary>
    /// 説明書きのクリック時のポップアップ表示
    /// </summary>
    public Action clickExplainActionPopup = () => { return; };
}
