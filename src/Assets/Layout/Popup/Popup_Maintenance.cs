/*
 * Shows maintenance text in a single popup under the layout root. View writes the given body into
 * its Text object, Hide plays the closing animation before removal, and the button returns to the
 * title layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_Maintenance : L3_LayoutController
{
    // UI部品の管理をするGameObject
    static GameObject GO = null;

    // 表示開始
    public static void View(string body)
    {
        // 既に表示しているので早期return
        if (GO != null) return;

        // UI部品の生成して表示
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_Maintenance"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;

        // The component is taken from the new instance because Find is an instance member and View
        // is static.
        GO.GetComponent<Popup_Maintenance>().Find("Text").GetComponent<TextMesh>().text = body;
    }

    // 非表示
    public static void Hide()
    {
        // 既に非表示なので早期return 
        if (GO == null) return;

        // ポップアップを閉じるアニメのを再生する
        GO.GetComponent<Animator>().Play("Popup_out");

        // ポップアップを閉じるアニメの再生に伴ってGOを削除する
        GO.GetComponent<L3_LayoutController>().AddWaitTask
        (
            "wait",
            0.4f,
            () => { },
            () => { Destroy(GO); }
        );
    }

    // オープンされた時に処理される
    public override IEnumerator OnActiveLayout()
    {
        L3_ClickEvent.SetOnClickEvent
        (
            Find("buttun_backtitle"),
              () => { ChangeLayout("Layout_Title"); }
        ); 

        yield return null;
    }
}
