/*
 * Opens a single Popup_GetCoin prefab under the layout root, ignoring View while the static GO
 * still refers to it. Its close button is wired to Hide, which destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_GetCoin : L3_LayoutController
{
    static GameObject GO = null;

    public static void View()
    {
        if (GO != null) return;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_GetCoin"));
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

        yield return null;
    }
}
