/*
 * Shows the Popup_PleaseLeview prefab once under the layout root and tracks it in a static field.
 * When the layout activates, four buttons are wired: button_peke, NeverSee, AfterSee and estimate.
 * Each of them only destroys the popup through Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ポップアップ
/// </summary>
public class Popup_PleaseLeview : L3_LayoutController
{
    #region statc変数

    static GameObject GO = null;

    #endregion

    #region Public関数

    public static void View() {

        if(GO != null) {
            return;
        }
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_PleaseLeview"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;
    }

    public static void Hide() {
        if( GO == null ) {
            return;
        }
        GameObject.Destroy( GO );
    }

    #endregion

    #region オーバーライド関数

    //-- レイアウトが有効になった際にオーバーライドされます
    //-- 起動時に、SetActive(true)が呼ばれた時にも呼ばれます
    public override IEnumerator OnActiveLayout() {
        L3_ClickEvent.SetOnClickEvent(Find("button_peke"), () => {
            Hide();
        });
        // NeverSee, AfterSee and estimate get the same handler as the close button. Here they
        // record nothing and take no other action.
        L3_ClickEvent.SetOnClickEvent(Find("NeverSee"), () => {
            Hide();
        });
        L3_ClickEvent.SetOnClickEvent(Find("AfterSee"), () => {
            Hide();
        });
        L3_ClickEvent.SetOnClickEvent(Find("estimate"), () => {
            Hide();
        });

        yield return null;
    }

 
    #endregion
}
