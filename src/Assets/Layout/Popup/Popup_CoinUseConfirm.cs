/*
 * Asks whether to spend coins on one hint. View stores the hint ID and cost in statics and opens
 * one popup, and OK reads them at tap time to charge the coins, record the hint as bought and
 * switch to the hint detail layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_CoinUseConfirm : L3_LayoutController
{
    static GameObject GO = null;
  
    static int needCoin;
    static int hintID;

    public static void View(int takeHintID,int hintNeedCoin)
    {
        // Both values are stored before the open check, so a call while the popup is up still
        // replaces the ID and cost that OK will use.
        hintID = takeHintID;
        needCoin = hintNeedCoin;
        if (GO != null) return;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_CoinUseConfirm"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;

    }

    public static void Hide()
    {
        Debug.Log("koreh11");

        if (GO == null) return;
        Debug.Log("koreh");
        GameObject.Destroy(GO);
    }

    // オープンされた時に処理される
    public override IEnumerator OnActiveLayout()
    {

        L3_ClickEvent.SetOnClickEvent
        (
            Find("button_peke"),
            () => Hide()
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("button_ok"),
            () =>
            {
                CoinModel.UserLostCoin(needCoin);
                Layout_Hint.ChangeLayoutHintDetail();

                Debug.Log("+++++++++++++++++++" + hintID);
                CoinModel.AddAlreadyGetHint(hintID);
                //ヒント取得したフラグたてて2度目移行個数を無視する。
            }
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("button_stop"),
            () => Hide()
        );
        
        yield return null;
    }
}
