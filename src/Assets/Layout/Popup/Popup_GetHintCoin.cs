/*
 * Offers ways to get hint coins in one popup under the layout root. Close and OK only hide it, the
 * movie button shows an ad, and the all-open button hands over to the Popup_KakinAllOpen
 * confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_GetHintCoin : L3_LayoutController
{
    static GameObject GO = null;

    public static void View()
    {
        if (GO != null) return;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_GetHintCoin"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;

    }

    public static void Hide()
    {

        if (GO == null) return;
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
            () => Hide()
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("AllApen"),
            () => 
            {
                // Unlike Popup_CoinDisable, which starts the purchase at once, this path opens the
                // confirmation popup first and then closes itself.
                Popup_KakinAllOpen.View();
                Hide();
            }

        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("MovieForCoin"),
            () =>
            {
                AdController.ShowMovieAd();
                Hide();
            }
        );

        yield return null;
    }
}
