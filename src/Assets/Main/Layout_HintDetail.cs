/*
 * Shows one hint's title and text. GetHintDetailData must run before the layout change to set the
 * ID and HintSettingBase statics that OnActiveLayout reads, as both Layout_Hint's row tap and its
 * coin confirmation path do. The header repeats Layout_Hint's coin counter and completion block.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class Layout_HintDetail : L3_LayoutController
{
    private static HintSettingBase hintSettingBase;
    private static int detailID;
    private static Transform TF;
    private static TextMeshPro conpleteCoin;


    public override IEnumerator OnActiveLayout()
    {
        TF = transform;
        Debug.Log(hintSettingBase + "hintSettingBase  こっちがさき？");
        Find("HintHeader/CoinCount").GetComponent<CoinCountUpdater>().StartUpdate();
        transform.Find("HintDetailValue/HintDetailText").GetComponent<TextMeshPro>().text = hintSettingBase.hintDetail;
        transform.Find("HintDetailTtitle").GetComponent<TextMeshPro>().text = detailID + ". " + hintSettingBase.hintTitle;

        L3_ClickEvent.SetOnClickEvent
        (
           Find("HintHeader/ToGameButton"),
           () => L3_LayoutController.ChangeLayout("Layout_Game")
        );

        // Back returns to Layout_Hint, whose static page keeps the list on the page the hint came
        // from.
        L3_ClickEvent.SetOnClickEvent
        (
           Find("Back"),
           () => L3_LayoutController.ChangeLayout("Layout_Hint")
        );

        conpleteCoin = TF.Find("HintHeader/ForComplete/CoinNumber").GetComponent<TextMeshPro>();
        conpleteCoin.text = "" + CoinModel.ConpleteJurge();

        if (FlagModel3.GetFlag(FlagModel3.Key.CoinConplete))
        {
            Debug.Log(TF);
            TF.Find("HintHeader/ForComplete").gameObject.SetActive(false);
            TF.Find("HintHeader/CoinComplete").gameObject.SetActive(true);
        }

        yield return null;
    }

    public static void GetHintDetailData(int detailKey)
    {
        detailID = detailKey;
        // Each call replaces both statics, so only the latest one counts.
        hintSettingBase = HintSetting.GetHintData(detailKey);
        Debug.Log(hintSettingBase + "hintSettingBase");
    }
}
