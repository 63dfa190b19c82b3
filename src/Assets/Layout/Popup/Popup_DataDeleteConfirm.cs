/*
 * Confirms a full data delete with one popup under the layout root. The close and no buttons hide
 * it, while OK raises the delete flag and starts the game from the title layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_DataDeleteConfirm : L3_LayoutController
{
    static GameObject GO = null;

    public static void View()
    {
        if (GO != null) return;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_DataDeleteConfirm"));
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
            () => 
            {
                // The flag is set before GameStart is called, so it is already true when the start
                // runs.
                EscapeGameManager.allDeleteFlag = true;
                Layout_Title.GameStart();
            }
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("button_no"),
            () => Hide()
        );

        yield return null;
    }
}
