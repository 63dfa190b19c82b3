/*
 * Tells the player that an update is required, in one popup under the layout root. Its image is
 * switched per platform between Android and iOS, and the OK button plays the tap sound and opens
 * the store page from URL.GetStoreURL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup_NeedUpdate : L3_LayoutController
{
    static GameObject GO = null;

    public static void View()
    {
        // 既に表示しているので早期return
        if (GO != null) return;
        
        // UI部品の生成して表示
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_NeedUpdate"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;
        
    }

    // 非表示
    public static void Hide()
    {
        // The tap sound plays before the null check, so it sounds even when the popup is already
        // gone.
        L3_Sound.PlaySE
        (
            L3_Asset.Load("SE_Tap", typeof(AudioClip)) as AudioClip, // 読み込む音源
            3,                                                       // 使用するボリュームの空きチャンネル
            1                                                        // 音量
        );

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



    public override IEnumerator OnActiveLayout()
    {
        // プラットフォームごとにゲームオブジェクトのアクティブを切り替える
        MonoPlatformObject(L3.PlatformMode.Android, Find("PopupNeedUpdateImage2Android"));
        MonoPlatformObject(L3.PlatformMode.iOS, Find("PopupNeedUpdateImage2iOS"));

        L3_ClickEvent.SetOnClickEvent
        (
            Find("PopupButtonOK"),
            () =>
            {
                L3_Sound.PlaySE
                (
                    L3_Asset.Load("SE_Tap", typeof(AudioClip)) as AudioClip, // 読み込む音源
                    3,                                                       // 使用するボリュームの空きチャンネル
                    1
                );

                // The popup stays open after the store page opens, because this handler does not
                // call Hide.
                Application.OpenURL(URL.GetStoreURL());
            }
        );


        yield return null;
    }
}
