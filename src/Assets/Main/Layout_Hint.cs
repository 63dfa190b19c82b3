/*
 * Builds the paged hint list. OnActiveLayout stores the instance and transform in statics so the
 * static HintSet and DirectionByPage can reach them, then wires the buttons, shows the completion
 * coin count and draws the current page. Paging first queues the old rows to slide out in
 * DeleteList, then changes the page and lets HintSet clone the template row for each hint and
 * slide the clones in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Layout_Hint : L3_LayoutController
{
    /// <summary>
    /// Static, so the page survives a trip to Layout_HintDetail and back, and reopening starts on
    /// the last viewed page.
    /// </summary>
    public static int page = 1;

    private static Layout_Hint self;
    private static Transform TF;
    private static TextMeshPro conpleteCoin;

    public override IEnumerator OnActiveLayout()
    {
        self = this;
        TF = transform;
        Debug.Log(CoinModel.GetCoinCount() + "枚持ってます");
        Find("HintHeader/CoinCount").GetComponent<CoinCountUpdater>().StartUpdate();
        L3_ClickEvent.SetOnClickEvent
        (
           Find("HintHeader/ToGameButton"),
           () => L3_LayoutController.ChangeLayout("Layout_Game")
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("Direction/direction_left"),
            () =>
            {
                // The old rows are queued to slide out before the page changes, so DeleteList acts
                // only on them while HintSet adds the new rows beside them.
                DeleteList(-1);
                page--;
                HintSet(-1);
            }
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("Direction/direction_right"),
            () =>
            {
                DeleteList(1);
                page++;
                HintSet(1);
            }
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("AllOpenHint"),
            () => Popup_KakinAllOpen.View()
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("GetHintCoin"),
            () => Popup_GetHintCoin.View()
        );

        conpleteCoin = TF.Find("HintHeader/ForComplete/CoinNumber").GetComponent<TextMeshPro>();
        conpleteCoin.text = "" + CoinModel.ConpleteJurge();

        // When the coin-complete flag is set, the remaining-count block is swapped for the
        // completed block.
        if (FlagModel3.GetFlag(FlagModel3.Key.CoinConplete))
        {
            Debug.Log(TF);
            TF.Find("HintHeader/ForComplete").gameObject.SetActive(false);
            TF.Find("HintHeader/CoinComplete").gameObject.SetActive(true);
        }

        // Direction 0 places the rows at x 0 with no slide, and the coin coroutine starts only
        // after one frame has been yielded.
        HintSet(0);
        yield return null;
        StartCoroutine(SaveCoinCoroutine());
    }


    static void HintSet(int directionType)
    { 
        // Once all hints are enabled, the buy-all and get-coin buttons are hidden.
        if(HintSetting.isEnableAllHint)
        {
            TF.Find("AllOpenHint").gameObject.SetActive(false);
            TF.Find("GetHintCoin").gameObject.SetActive(false);
        }

        var getKeyValue = HintSetting.GetHintDataList(page);
        GameObject hintBase = TF.Find("HintManager/HintBase").gameObject;
        Transform hintParent = TF.Find("HintManager/HintParent"); 
        List<Transform> hits = new List<Transform>();
        // The template sits under HintManager, outside HintParent, so DeleteList never destroys
        // it. It stays inactive and only its clones are shown.
        hintBase.SetActive(false);

        int loopNumber = 1;

        foreach (var KV in getKeyValue)
        {
            GameObject instantiateBase = Instantiate(hintBase);
            instantiateBase.transform.parent = hintParent;
            instantiateBase.SetActive(true);
            if (directionType != 0)
            {
                // Rows stack down from y 464 in steps of 118, so the first row is at 346 and the
                // second at 228. When paging, each row starts 1000 units to the side given by
                // directionType and is collected for the slide-in.
                instantiateBase.transform.localPosition = new Vector3(directionType * 1000, 464 - loopNumber * 118, -1);

                hits.Add(instantiateBase.transform);
            }
            else
            {
                instantiateBase.transform.localPosition = new Vector3(0, 464 - loopNumber * 118, -1);
            }
            instantiateBase.name = "Hint" + KV.Key;
            instantiateBase.transform.Find("HintUnit/HintDetailTitle").GetComponent<TextMeshPro>().text = KV.Key + ". " + KV.Value.hintTitle;
            instantiateBase.transform.Find("HintUnit/HintUnitCoinBase/NeedCoin").GetComponent<TextMeshPro>().text = ""  + KV.Value.hintNeedCoin;
            Debug.Log(CoinModel.IsAlreadyHint(KV.Key) + "どうだ" + KV.Key);
            if (CoinModel.IsAlreadyHint(KV.Key))
            { 
                instantiateBase.transform.Find("HintUnit/HintUnitCoinBase").gameObject.SetActive(false);
            }
            L3_ClickEvent.SetOnClickEvent(
                instantiateBase,
                    () =>
                    {
                        // A bought hint opens its detail directly. Otherwise, if the player can
                        // pay, the detail data is loaded before the confirmation so it is ready
                        // when OK switches layouts; if not, the not-enough-coins popup opens.
                        if (CoinModel.IsAlreadyHint(KV.Key))
                        {   
                            Layout_HintDetail.GetHintDetailData(KV.Key);
                            ChangeLayoutHintDetail();
                        }
                        else if (CoinModel.IsAbleUseCoin(KV.Value.hintNeedCoin))
                        {
                            Debug.Log("--------------" + KV.Key);
                            Layout_HintDetail.GetHintDetailData(KV.Key);
                            Popup_CoinUseConfirm.View(KV.Key,KV.Value.hintNeedCoin);
                        }
                        else
                        {
                            Popup_CoinDisable.View();
                        }

                        // タップしたら初めて開いた場合ポップアップが開く。すでに開いていたら説明画面が開く
                    },
                false
            );
            loopNumber = loopNumber + 1;
            // Runs once per row with the same page, so the arrows are updated only when the page
            // has at least one hint.
            DirectionByPage(page);
        }

        int listNumber = 0;
        foreach (Transform Value in hits)
        {
            // Each slide starts 1/13 later than the one before; for example, index 3 gets 0.1 +
            // 3/13 ≈ 0.33. The callback writes the eased value r into the row's x and keeps y and
            // z.
            float delay = listNumber / (float)13;
            
            self.AddAnimationTask(
                "SetList" + listNumber,
                0.5f,
                0.1f + delay,
                0,
                0,
                directionType*1000,
                1,
                L3_Easing.QuinticOut,
                () => { },
                () => { },
                (r) => {
                    Value.transform.localPosition = new Vector3(r, Value.transform.localPosition.y, Value.transform.localPosition.z);
                },
                () => { }
            );

            listNumber = listNumber + 1;
        }
    }

    /// <summary>
    /// Hides the left arrow on page 1 and the right arrow on the last page, leaving the other arrow
    /// as it was. Any page in between shows both arrows.
    /// </summary>
    static void DirectionByPage(int nowPage)
    {
        if (nowPage == 1)
        {
            TF.Find("Direction/direction_left").gameObject.SetActive(false);
        }
        else if(nowPage == HintSetting.GetMaxPage())
        { 
            TF.Find("Direction/direction_right").gameObject.SetActive(false);
        }
        else
        {
            TF.Find("Direction/direction_left").gameObject.SetActive(true);
            TF.Find("Direction/direction_right").gameObject.SetActive(true);
        }
    }

    public static void ChangeLayoutHintDetail()
    {
        L3_LayoutController.ChangeLayout("Layout_HintDetail");
    }


    /// <summary>
    /// Buys the HintComplete item through GentlmanStone.BuyStone. On success every hint ID is
    /// marked bought and Layout_Hint is reloaded so the rows redraw without prices; on failure only
    /// a log is written.
    /// </summary>
    public static void AllHintOpenKakinOn()
    {
        GentlmanStone.BuyStone
        (
             GentlmanStone.KakinID.HintComplete,
            () =>
            {
                Debug.Log("課金正常終了");
                AllHintSet();
                L3_LayoutController.ChangeLayout("Layout_Hint");
            },
            () =>
            {
                Debug.Log("課金異常終了");
            }
        );
    }

    static void  AllHintSet()
    { 
        // Marks IDs 0 through 50 inclusive, 51 IDs in all.
        for(int i = 0;i <= 50;i++)
        {
            CoinModel.AddAlreadyGetHint(i);
        }
    }

   /// <summary>
   /// Queues a slide for each current row with a delay of rowNumber / 13, which is about 0.077 for
   /// the first row, and destroys the row when its animation ends.
   /// </summary>
   void DeleteList(int directionType)
   {
        Transform hintParent = TF.Find("HintManager/HintParent");
        int childCount = hintParent.childCount;
        int rowNumber = 1;
        if(childCount != 0)
        {
            foreach (Transform hintRow in hintParent)
            {
                float delay = rowNumber / (float)13;
                AddAnimationTask(
                "DeleteList" + hintRow,
                0.5f,
                delay,
                0,
                 0,
                1,
                -1 * directionType*1000,
                L3_Easing.QuinticOut,
                () => { },
                () => { },
                (r) =>
                {

                    hintRow.transform.localPosition = new Vector3(r, hintRow.transform.localPosition.y, hintRow.transform.localPosition.z);
                },
                () => { Destroy(hintRow.gameObject);}
                );
                rowNumber = rowNumber + 1;
            }
        }
    }

   /// <summary>
   /// Calls CoinModel.UserGetCoin with 0 every half second for as long as the coroutine runs.
   /// </summary>
   IEnumerator SaveCoinCoroutine()
   {
        while (true)
        {
            CoinModel.UserGetCoin(0);
            yield return new WaitForSeconds(0.5f);
        }
   }
}
