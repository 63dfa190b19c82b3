/*
 * Holds a fixed table of puzzle hints keyed from 1, filled by the static constructor, and serves
 * it to the hint screen. Some hints are marked for the second play-through only. GetHintDataList
 * and GetMaxPage first drop those hints unless Layout_Game.secondFlag is set, then work on six
 * hints per page. GetHintData copies one entry by ID. isEnableAllHint reports whether
 * GentlmanStone.stoneCount is at least 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HintSetting : MonoBehaviour
{
    /// <summary>
    /// Keys 1 to 25 after the static constructor runs; only keys 24 and 25 have onlySecond set.
    /// </summary>
    private static Dictionary<int, HintSettingBase> hintSetting;

    public static bool isEnableAllHint
    {
        // True when the count is 1 or more; zero or a negative count gives false.
        get { return (GentlmanStone.stoneCount >= 1) ? true : false; }
    }

    /// <summary>
    /// ヒントの情報を取得する
    /// </summary>
    /// <param name="hintID">ヒントID</param>
    /// <returns>ヒント情報</returns>
    public static HintSettingBase GetHintData(int hintID)
    {
		// Returns a fresh object, so edits by the caller leave the table unchanged. onlySecond is
		// not copied and stays false, and an ID not in the table makes the Dictionary indexer
		// throw KeyNotFoundException.
		HintSettingBase hintData = new HintSettingBase ();
		hintData.hintTitle = hintSetting [hintID].hintTitle;
		hintData.hintDetail = hintSetting [hintID].hintDetail;
		hintData.hintNeedCoin = hintSetting [hintID].hintNeedCoin;

        return hintData;
    }

	public static Dictionary<int, HintSettingBase> GetHintDataList(int page) 
	{

		// Pages start at 1 and hold six hints each: page 1 starts at key 1, and page 3 starts at 6
		// * 2 + 1 = 13, covering keys 13 to 18.
		int num = 6 * (page - 1) + 1;

        // 最大数、出力用アイテム配列管理
        Dictionary<int, HintSettingBase> setSetting = new Dictionary<int, HintSettingBase>();
        foreach (var content in hintSetting)
        {
            // Without secondFlag, the two second-play hints are left out and the filtered count is
            // 23 instead of 25.
            if (!Layout_Game.secondFlag && content.Value.onlySecond)
            {
                continue;
            }

            setSetting[content.Key] = content.Value;
        }

        // 指定されたページの最大数を管理
        Dictionary<int, HintSettingBase> newHintSetting = new Dictionary<int, HintSettingBase>();

		// setSetting[i] reads by running number, which works only while the kept keys run 1 to
		// Count with no gaps. This holds because the filtered hints carry the highest keys. For
		// example, page 4 with 23 hints starts at 19 and stops when i reaches 24.
		for (int i = num; i <= num + 5; i++) 
		{
            // 全体の配列数を超過した場合は処理終了
            if (i > setSetting.Count)
            {
                break;
            }

			// The result keeps the original key numbers, so page 2 returns keys 7 to 12, not 1 to
			// 6.
			newHintSetting [i] = setSetting[i];
		}
			
		return newHintSetting;

	}

    /// <summary>
    /// Applies the same filter as GetHintDataList so the page count matches what that method can
    /// return. The count is rounded up: 23 hints give 23 / 6 = 3 remainder 5, so 4 pages; 25 hints
    /// give 5 pages; no hints give 0.
    /// </summary>
    public static int GetMaxPage()
    {
        // 最大数、出力用アイテム配列管理
        Dictionary<int, HintSettingBase> setSetting = new Dictionary<int, HintSettingBase>();
        foreach (var content in hintSetting)
        {
            if (!Layout_Game.secondFlag && content.Value.onlySecond)
            {
                continue;
            }

            setSetting[content.Key] = content.Value;
        }

        // 全体数を取得
        int maxArray = setSetting.Count;
        // 6で割る
        if (maxArray % 6 == 0)
            maxArray = maxArray / 6;
        else
            maxArray = (maxArray / 6) + 1;

        return maxArray;
    }

    #region ヒント設定

    /// <summary>
    /// A static constructor runs before any static member of the class is first used, so
    /// hintSetting is filled before GetHintData, GetHintDataList or GetMaxPage reads it.
    /// </summary>
    static HintSetting()
    {
        // Keys must stay consecutive from 1, with onlySecond entries last, because paging looks up
        // the filtered set by position number; hintNeedCoin here ranges from 1 to 3.
        Dictionary<int, HintSettingBase> gameSetting = new Dictionary<int, HintSettingBase>()
		{
			// 子供部屋への入り方
			{ 1, new HintSettingBase{ hintTitle = "子供部屋への入り方", hintDetail = "廊下③にある棚の花瓶横から\n" + "「鉄の棒」を入手する。\n" + "廊下④の絵画下辺りの床にある\n" + "「丸い木」を入手する。\n" + "この２つをアイテム合成すると\n" + "「ドアノブ」になるので扉に使う。" , hintNeedCoin = 1} },
			// 書斎への入り方
			{2, new HintSettingBase { hintTitle = "書斎への入り方", hintDetail = "子供部屋にある棚の花瓶横から\n" + "「ハサミ」を入手する。\n" + "書斎の扉にまかれた紐に\nハサミを使用する。" , hintNeedCoin = 1} },
			// おもちゃ箱の開け方
			{3, new HintSettingBase { hintTitle = "おもちゃ箱の開け方", hintDetail = "ヒントは、書斎の本棚にある本\n" + "「頭：黄色」　「羽：青色」\n" + "「上部：橙色」　「下部：白色」\n" + "に色を合わせる" , hintNeedCoin = 2} },
			// 居間への入り方
			{4, new HintSettingBase { hintTitle = "居間への入り方", hintDetail = "子供部屋のおもちゃ箱の謎を解き\n" + "中にある「鍵」を扉に使う" , hintNeedCoin = 2} },
			// 書斎の壁箱①
			{5, new HintSettingBase { hintTitle = "書斎の壁箱①", hintDetail = "書斎の地球儀の中にある\n" + "「青花の木の板」\n" + "居間の机の「赤花の木の板」\n" + "２つを書斎の壁にある箱に使う" , hintNeedCoin = 2} },
			// 書斎の壁箱②
			{6, new HintSettingBase { hintTitle = "書斎の壁箱②", hintDetail = "居間の暖炉左から「柄の長い棒」\n" + "椅子のクッションの下から\n" + "「マッチ」を入手する。\n" + "柄の長い棒は書斎の本棚\n" + "左端の隙間に使用すると\n" + "「白生地の布」を入手できる。" , hintNeedCoin = 2} },
			// 書斎の壁箱③
			{7, new HintSettingBase { hintTitle = "書斎の壁箱③", hintDetail = "居間の暖炉前にある衝立に\n" + "白生地の布を使用する。\n" + "暖炉にマッチを使用する。\n" + "布に映し出された花の数が答え。\n" + "数字の枠色に注意。\n" + "答えは左から「134」" , hintNeedCoin = 3} },
			// 物置の開け方①
			{8, new HintSettingBase { hintTitle = "物置の開け方①", hintDetail = "書斎の壁箱を開けて入手した\n" + "「鉄のつまみ」を物置の南京錠に\n" + "使うと謎を解けるようになる。\n" + "壁箱を開けた時に床に落ちた\n" +  "暗号の紙がヒントになる" , hintNeedCoin = 1} },
			// 物置の開け方②
			{9, new HintSettingBase { hintTitle = "物置の開け方②", hintDetail = "南京錠の数字上のマークは\n" + "書斎の床にある紙に書かれた\n" + "マークと同じ。\n" + "紙にハサミを使用すると\n" + "スペードとハートの数字がわかる\n" + "答えは左から「1725」" , hintNeedCoin = 2} },
			// 崩れた廊下の渡り方
			{10, new HintSettingBase { hintTitle = "崩れた廊下の渡り方", hintDetail = "物置の中から入手した「ハシゴ」\n" + "を穴の部分に使用する" , hintNeedCoin = 1} },
			// ドライバーの入手方法
			{11, new HintSettingBase { hintTitle = "ドライバーの入手方法", hintDetail = "夫人の寝室の机の上にある\n" + "糸立てから「ニードルクッション」\n" + "ベッドの下にある刺繍枠から\n" + "「刺繍枠の金具」を入手。\n" + "2つをアイテム合成すると\n" + "「ドライバー」が手に入る" , hintNeedCoin = 2} },
			// 錆びた箱の開け方
			{12, new HintSettingBase { hintTitle = "錆びた箱の開け方", hintDetail = "子供部屋のネジ止めの板を\n" + "ドライバーで外し「油差し」を入手\n" + "物置の油缶に使用して補充する。\n" + "居間の暖炉の上に錆びて開かない\n" + "箱に使う。" , hintNeedCoin = 1} },
			// 足りない指輪の場所
			{13, new HintSettingBase { hintTitle = "足りない指輪の場所", hintDetail = "居間の暖炉の上にある錆びた箱\n" + "から入手した「小さい鍵」を、\n" + "書斎の机の上にある本の南京錠\n" + "に使用し「青色の指輪」を入手。\n" + "夫人の寝室の絵画に隠れた壁の\n" + "穴から「赤色の指輪」を入手する" , hintNeedCoin = 1} },
			// 指輪ケースの謎①
			{14, new HintSettingBase { hintTitle = "指輪ケースの謎①", hintDetail = "夫人の寝室の棚にある指輪ケース\n" + "に「赤色」と「青色」の指輪を使用。\n" + "夫人の寝室にある\n左上の絵画をタップすると、\n" + "床に「鉄の板」が落ちる。" , hintNeedCoin = 2} },
			// 指輪ケースの謎②
			{15, new HintSettingBase { hintTitle = "指輪ケースの謎②", hintDetail = "夫人の寝室の棚の１段目にある\n" + "ネジで止まった板を\n" + "ドライバー使用し外す。\n" + "窪みに鉄の板を使用すると\n" + "数字が読み取れる。\n" + "答えは左から「3568」" , hintNeedCoin = 2} },
			// 主人の寝室の入り方
			{16, new HintSettingBase { hintTitle = "主人の寝室の入り方", hintDetail = "夫人の寝室にある指輪ケースの\n謎を解き、「鍵」を入手する。\n" + "鍵を主人の寝室の扉に使用する" , hintNeedCoin = 1} },
			// 壁板の外し方
			{17, new HintSettingBase { hintTitle = "壁板の外し方", hintDetail = "主人の寝室から出た時の\n" + "廊下画面の床を見ると、\n" + "左の壁際に「バール」が落ちている。\n" + "廊下③の扉横の壁板に使うと\n" + "板が外れます。\n" + "中から「青い玉」を入手しましょう。" , hintNeedCoin = 1} },
			// 子供部屋のタンス①
			{18, new HintSettingBase { hintTitle = "子供部屋のタンス①", hintDetail = "主人の寝室にある椅子の\n" + "足掛けの下に「ネジ巻き」がある。\n" + "子供部屋にある\n" + "タンスの引き出しに使用する。" , hintNeedCoin = 1} },
			// 子供部屋のタンス②
			{19, new HintSettingBase { hintTitle = "子供部屋のタンス②", hintDetail = "主人の寝室の椅子のクッションを\n" + "見るとファスナーがある。\n" + "中にある暗号の紙がヒント。\n" + "答えは、矢印を下記の順で押す。\n" + "左、右、右、左、右" , hintNeedCoin = 3} },
			// 金庫の謎をやる為に
			{20, new HintSettingBase { hintTitle = "金庫の謎をやる為に", hintDetail = "金庫に「赤い玉」「青い玉」を使用。\n" + "これで謎ができるようになる。\n" + "いろいろな場所に、ある暗号を\n正しい順番で読むと・・・" , hintNeedCoin = 1} },
			// 金庫の暗号の場所
			{21, new HintSettingBase { hintTitle = "金庫の暗号の場所", hintDetail = "ヒントは全部で3つ\n" + "・主人の寝室の椅子のクッション\n" + "・居間の絵画後ろの壁\n" + "・廊下③の壁板の外した空洞" , hintNeedCoin = 2} },
			// 金庫の暗号の解き方
			{22, new HintSettingBase { hintTitle = "金庫の開け方", hintDetail = "赤、青、黄色の順で読むと\n" + "「猫は何を履いているか」と読める\n" + "主人の寝室の日記２ページ目に\n" + "「長靴をはいた猫」とある\n" + "答えは、「ナガグツ」" , hintNeedCoin = 2} },
			// 金庫を開けたら
			{23, new HintSettingBase { hintTitle = "金庫を開けたら", hintDetail = "金庫の中にある「鍵」を\n" + "廊下③の扉に使用しましょう" , hintNeedCoin = 3} },
			// ２週目
			{24, new HintSettingBase { hintTitle = "２週目：手順①", hintDetail = "屋根裏から「ロープ」を入手。\n" + "廊下①の床の亀裂に架かった\n" + "ハシゴに使用する。" , hintNeedCoin = 1, onlySecond = true} },
            {25, new HintSettingBase { hintTitle = "２週目：手順②", hintDetail = "ワインセラーの床に落ちている\n新聞をタップする。\n屋根裏に行き、床に落ちている\n紙をタップする。" , hintNeedCoin = 2, onlySecond = true} }
        };

        // The table is built fully in a local first, so hintSetting never points at a half-filled
        // dictionary.
        hintSetting = gameSetting;
    }

    #endregion
}

/// <summary>
/// Plain data for one hint: a title, body text broken with \n for display, a coin cost, and whether
/// it is shown only when Layout_Game.secondFlag is set.
/// </summary>
public class HintSettingBase
{
	public string hintTitle;
	public string hintDetail;
	public int hintNeedCoin;
    /// <summary>
    /// Defaults to false, so only entries that set it explicitly are hidden in the first
    /// play-through.
    /// </summary>
    public bool onlySecond;
}
