/*
 * Shows the Popup_ServerError prefab under the layout root. Its two buttons either retry the last
 * API request or return to Layout_Title. A static isViewing flag, not the GO reference, decides
 * whether View may create another instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ポップアップ
/// </summary>
public class Popup_ServerError : L3_LayoutController
{
    #region statc変数

    static GameObject GO = null;
    static bool isViewing;

    #endregion

    #region Public関数

    public static void View() {

        // View is blocked only by isViewing, so a new popup can be made once either Hide or the
        // back button clears the flag.
        if(isViewing)
        {
            return;
        }

        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_ServerError"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;
        isViewing = true;
    }

    public static void Hide() {

        if( GO == null ) {
            return;
        }

        // The flag is cleared before Destroy so that a View call made afterwards, for example by
        // the retry, can create a fresh popup.
        isViewing = false;

        GameObject.Destroy( GO );
    }

    #endregion

    #region オーバーライド関数

    //-- レイアウトが有効になった際にオーバーライドされます
    //-- 起動時に、SetActive(true)が呼ばれた時にも呼ばれます
    public override IEnumerator OnActiveLayout() {
        L3_ClickEvent.SetOnClickEvent(Find("PopupButtonRetry"), () => {

            L3_Sound.PlaySE(L3_Asset.Load("SE_Tap", typeof(AudioClip)) as AudioClip, 3, 1.0f );

            // Hiding comes before the retry request, so any new View the retry triggers finds
            // isViewing false.
            Hide();
            API.RetryAPIRequest();

        });
        L3_ClickEvent.SetOnClickEvent(Find("PopupButtonBack"), () => {

            L3_Sound.PlaySE(L3_Asset.Load("SE_Tap", typeof(AudioClip)) as AudioClip, 3, 1.0f );

            // The back button clears the flag and switches to Layout_Title with false, but it does
            // not call Hide.
            isViewing = false;

            L3_LayoutController.ChangeLayout("Layout_Title", false);
        });

        yield return null;
    }

 
    #endregion
}
