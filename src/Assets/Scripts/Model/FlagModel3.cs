/*
 * Holds a second, separately stored set of enum flags with the same load, set, get and save logic,
 * read through GetFlagModelData3 and written through SetFlagModelData3. Keys are numbered 1 to 8
 * from Test onward, and these numbers are what the stored comma-separated string contains. The
 * first SetFlag or GetFlag call loads the list from that string, and every SetFlag writes the full
 * list back. AllDelete empties the list and the stored string. UnitTest checks the Test key
 * through a set, clear, set cycle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enum values run one after another from Test = 1 up to CoinConplete = 8; changing their order
/// changes which saved number maps to which key.
/// </summary>
public class FlagModel3 : MonoBehaviour
{
    /// <summary>フラグキー</summary>
    public enum Key
    {
        /// <summary>正解不正解の確認用</summary>
        Test = 1,
        /// <summary>フローがクリアされたかどうかのフラグ</summary>
        FlowClear,
        /// <summary>ミュートフラグのセーブ・ロード用</summary>
        MuteFlag,
        /// <summary>コイン１入手フラグ</summary>
        Coin1,
        /// <summary>コイン２入手フラグ</summary>
        Coin2,
        /// <summary>コイン３入手フラグ</summary>
        Coin3,
        /// <summary>コイン４入手フラグ</summary>
        Coin4,
        /// <summary>コインすべて獲得フラグ</summary>
        CoinConplete
    }

    /// <summary>
    /// フラグを格納するリスト
    /// </summary>
    private static List<Key> flagList;

    /// <summary>
    /// フラグの初期化が終わっているかどうか
    /// </summary>
    private static bool isInitialized = false;

    /// <summary>
    /// フラグリストを初期化する
    /// </summary>
    private static void Initialize()
    {
        // 初期化処理が終わっていたら
        if (isInitialized)
        {
            // Once loaded, the list is kept for the rest of the process and UserData is not read
            // again by this class.
            return;
        }

        // フラグ配列を作成
        flagList = new List<Key>();

        // ゲーム起動時に呼ばれる為、保存されたデータをロードする
        string flagMemory = UserData.GetFlagModelData3();

        // 保存してない場合ctlからすぐに出る
        if (String.IsNullOrEmpty(flagMemory))
        {
            // No saved data means an empty list, so every key reads as not set.
            isInitialized = true;
            return;
        }

        // 文字列で生成されているので配列に変換
        string[] flagMemories = flagMemory.Split(',');

        // 総和分繰り返し
        foreach (string savedKey in flagMemories)
        {
            // 空だったら処理をしない
            if (String.IsNullOrEmpty(savedKey))
            {
                // The comma that Save puts after every entry leaves an empty last piece; skipping
                // it keeps int.Parse from seeing "".
                continue;
            }

            // Unreadable pieces are swallowed by the empty catch and skipped, while the other keys
            // still load.
            try
            {
                // インスタンスを作成し、変数に格納
                flagList.Add((Key)int.Parse(savedKey));
            }
            catch (Exception)
            {
            }
        }

        isInitialized = true;
    }

    /// <summary>
    /// フラグを立てる
    /// </summary>
    /// <param name="key">フラグキー</param>
    /// <param name="flag">bool</param>
    public static void SetFlag(Key key, bool flag)
    {
        // Without this call flagList could still be null, and the write-back would not include
        // flags saved earlier.
        Initialize();

        // Adds only when the key is absent, which keeps the list free of duplicates; clearing an
        // absent key is harmless.
        if (flag)
        {
            // 配列の中身がnullだったら
            if (flagList.IndexOf(key) == -1)
            {
                // その変数を格納
                flagList.Add(key);
            }
        }
        else
        {
            // リストの中にフラグを折る対象がいたら
            flagList.Remove(key);
        }

        // Every call saves, so a mute or coin flag persists as soon as it is set or cleared.
        Save();
    }

    /// <summary>
    /// フラグを取得する
    /// </summary>
    /// <param name="key">フラグキー</param>
    /// <returns>true/false</returns>
    public static bool GetFlag(Key key)
    {
        Initialize();
        // A key is true exactly when it is present in the list.
        return (flagList.IndexOf(key) == -1) ? false : true;
    }

    /// <summary>
    /// 一つにまとめてUserDataにセーブする
    /// </summary>
    private static void Save()
    {
        string tentative = String.Empty;

        foreach (Key k in flagList)
        {
            // Coin1 and Coin3 set give "4,6,", a form Initialize reads back by splitting on
            // commas.
            tentative += (int)k + ",";
        }

        UserData.SetFlagModelData3(tentative);
    }

    /// <summary>
    /// 全て削除
    /// </summary>
    public static void AllDelete()
    {
        // すべて削除
        flagList = new List<Key>();

        // セーブデータ（空）を呼び出す
        UserData.SetFlagModelData3(String.Empty);
    }

    /// <summary>
    /// フラグモデルのユニットテスト用
    /// </summary>
    public static void UnitTest()
    {
        // 書き出し用変数を生成
        string output_ = String.Empty;

        // 初期化処理呼び出し
        Initialize();

        // フラグを取得して書き出し用変数に値を代入
        output_ += "Initialize()後のTestフラグの状態：" + GetFlag(Key.Test) + "\n";

        // initializeを試してもデータは残り続け初期化されない為
        // フラグをリストから取り除き、
        // フラグがない状態で検証を行う
        flagList.Remove(Key.Test);

        // 見つからない状態でテスト開始
        SetFlag(Key.Test, true);
        // テストを格納してある変数に値を代入 ＊trueで代入されるはず
        output_ += "Testフラグを立てられるか：" + IsEqual(GetFlag(Key.Test), true) + "\n";

        // フラグを折る
        SetFlag(Key.Test, false);
        // テストを格納してある変数に値を代入 ＊falseで代入されるはず
        output_ += "Testフラグを消せるか：" + IsEqual(GetFlag(Key.Test), false) + "\n";

        // Re-adding after the clear confirms that Remove fully dropped the key rather than leaving
        // a duplicate.
        SetFlag(Key.Test, true);
        // テストを格納してある変数に値を代入 ＊trueで代入されるはず
        output_ += "Testフラグをまた立てられるか：" + IsEqual(GetFlag(Key.Test), true) + "\n";

        // The Test flag is cleared and saved again so the check leaves no trace in this flag set.
        SetFlag(Key.Test, false);

        // The color tags produced by IsEqual are Unity rich text, which the Console shows as
        // coloured marks.
        Debug.Log(output_);
    }

    /// <summary>
    /// ２つの値を比較して文字に色をつける
    /// </summary>
    /// <param name="a">オブジェクト</param>
    /// <param name="b">オブジェクト</param>
    /// <returns>string</returns>
    private static string IsEqual(object a, object b)
    {
        // 入った値がnullの場合は比較できない
        if (a == null || b == null)
        {
            return "<color=red>×</color>";
        }

        // 入った値がオブジェクトで型が違うのでstringにして代入
        if (a.ToString() == b.ToString())
        {
            // Matching ToString output counts as equal even across types, such as a bool and its
            // string form.
            return "<color=green>●</color>";
        }

        return "<color=red>×</color> " + a + " " + b;
    }
}
