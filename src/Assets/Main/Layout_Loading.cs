/*
 * Shows a single loading overlay under the layout root. View ignores calls while the static GO
 * holds one, Hide destroys it, and opening the layout only yields one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Layout_Loading : L3_LayoutController
{
    static GameObject GO = null;
    // ローディングビューの作成
    public static void View()
    {
        if (GO != null) return;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Layout_Loading"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;
    }

    // ローディングビューの非表示
    public static void Hide()
    {
        
        if (GO == null) return;
        GameObject.Destroy(GO);
    }


    public override IEnumerator OnActiveLayout()
    {
        yield return null;
    }
}
