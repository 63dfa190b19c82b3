/*
 * Prepares the title screen when its layout becomes active: it hides the banner, starts looping
 * background music, and shows or hides the second start button and the mute toggle from stored
 * flags. It then binds a click handler to each button. Every start path ends in GameStart, which
 * gets an auth id and downloads user data before switching to the game layout. The contact button
 * waits for the same auth step before opening a URL. Tapping the click target calls SkipAnimation,
 * which jumps every element to its final state.
 */
using UnityEngine;
using System.Collections ;
using MiniJSON;
public class Layout_Title : L3_LayoutController
{
    public override System.Collections.IEnumerator OnActiveLayout()
    {
        //広告非表示
        AdController.HideBanner();
        //音楽再生
        L3_Sound.PlayBGM(Resources.Load("Global/Sound/bgm_maoudamashii_piano13") as AudioClip, true, 0.4f);
        //タイトル画面をタップするとアニメーションが即時終了するようにする
        L3_ClickEvent.SetOnClickEvent(Find("ClickTarget"), delegate ()
        {
            // A tap anywhere on ClickTarget during the intro ends the animation at once.
            SkipAnimation();
        });

        //闘技場クリアしていたらステージを追加する

        if (FlagModel3.GetFlag(FlagModel3.Key.FlowClear))
        {
            // Start2 is shown only once the FlowClear flag has been stored.
            transform.Find("Start2").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Start2").gameObject.SetActive(false);
        }

        //音ボタン
        if (FlagModel3.GetFlag(FlagModel3.Key.MuteFlag))
        {
            // The visible sprite shows the current state: OFF is shown while muted, and tapping
            // the visible sprite switches to the other state.
            transform.Find("Mute/ON").gameObject.SetActive(false);
            transform.Find("Mute/OFF").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Mute/ON").gameObject.SetActive(true);
            transform.Find("Mute/OFF").gameObject.SetActive(false);
        }


        //ゲームスタート（初めから）
        L3_ClickEvent.SetOnClickEvent(Find("Start1"), delegate ()
        {
            //保存してるかのフラグ確認してなかったら確認出す
            if (UserData.GetGameStarFlag() == 1)
            {
                // A saved game (flag value 1) asks for confirmation instead of wiping data here.
                Popup_DataDeleteConfirm.View();
            }
            else
            {
                //フラグ・セーブ消去
                Debug.Log("ここだよね");
                // With no save, StartFlag is cleared and all FlagModel2 flags are deleted before
                // the game starts.
                FlagModel2.SetFlag(FlagModel2.Key.StartFlag, false);
                //フラグ
                FlagModel2.AllDelete();
                GameStart();
            }
        });
        //続きで始める
        L3_ClickEvent.SetOnClickEvent(Find("Continue"), delegate ()
        {
            // Continue starts the game without changing any flags.
            GameStart();
        });

        //システムを初めてから始める
        L3_ClickEvent.SetOnClickEvent(Find("Start2"), delegate ()
        {
            //クリア状態にする
            Debug.Log("クリア状態にする");
            // Every FlagModel key is set true to mark a cleared state; FlagModel2 flags and items
            // are then wiped, StartFlag is set, and the room is reset to "Entry".
            foreach (FlagModel.Key i in System.Enum.GetValues(typeof(FlagModel.Key)))
            {
                Debug.Log(i);
                FlagModel.SetFlag(i, true);//StartFlagはクリアしても戻さない程でかまわない
            }

            //フラグ
            FlagModel2.AllDelete();
            ItemModel.AllDelete();
            FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
            //ルームデータ
            UserData.SetRoomName("Entry");

            // This static field on Layout_Game is set before GameStart switches layouts.
            Layout_Game.secondFlag = true;

            GameStart();

        });

        L3_ClickEvent.SetOnClickEvent(Find("information"), delegate ()
        {
            Contact();
            
        });

        //ギャラリー
        L3_ClickEvent.SetOnClickEvent(Find("Gallery"), delegate ()
        {
            L3_LayoutController.ChangeLayout("Layout_Gallery",false);
        });

        //音ボタン（ON）
        L3_ClickEvent.SetOnClickEvent(Find("Mute/ON"), delegate ()
        {
            
            // Muting swaps the sprites, disables sound and stores the flag; the OFF handler undoes
            // these steps.
            transform.Find("Mute/ON").gameObject.SetActive(false);
            transform.Find("Mute/OFF").gameObject.SetActive(true);
            L3_Sound.SetSoundDisable();
            FlagModel3.SetFlag(FlagModel3.Key.MuteFlag, true);
        });

        //音ボタン（OFF）
        L3_ClickEvent.SetOnClickEvent(Find("Mute/OFF"), delegate ()
        {
            transform.Find("Mute/OFF").gameObject.SetActive(false);
            transform.Find("Mute/ON").gameObject.SetActive(true);
            FlagModel3.SetFlag(FlagModel3.Key.MuteFlag, false);
            L3_Sound.SetSoundEnable();
        });


        // All setup runs in the first step of the coroutine; this single yield just ends it.
        yield return null;
        
    }

   

    public static void GameStart()
    {
        // The layout changes only after both the auth callback and the download callback have run,
        // so if either never calls back the title screen stays.
        UserId.GetAuthId(() =>
        {

            UserId.DownLoadUserData(UserId.uniqueId, () =>
            {
                L3_LayoutController.ChangeLayout("Layout_Game", false);
            });

        });
    }

    public static void Contact()
    {
        UserId.GetAuthId(() =>
        {
            // The contact URL opens only after the auth callback runs.
            Application.OpenURL(URL.GetContactURL());

        });
    }

    public void SkipAnimation()
    {
        //タイトルアニメーション停止（Animatorコンポーネントをdisableにする）
        //表示物を所定の位置まで強制的に動かし、透明度を1にして表示する
        Hide("ClickTarget");
        // The Animator is disabled first so it cannot overwrite the positions and colors set
        // below.
        GetComponent<Animator>().enabled = false;
        // These are fixed final positions for each element.
        FindTransform("Gallery").localPosition = new Vector3(284.4f,437.4f, -30);
        FindTransform("Start1").localPosition = new Vector3(2.8f, -324, -22);
        FindTransform("Continue").localPosition = new Vector3(2, -434, -18);
        FindTransform("Start2").localPosition = new Vector3(2.6f, -523.8f, -14);
        FindTransform("Mute").localPosition = new Vector3(0, 0, -32);
        FindTransform("Mute/ON").localPosition = new Vector3(284.8f, 517, -10);
        FindTransform("Mute/OFF").localPosition = new Vector3(284.8f, 517, -10);
        //表示させる
        //透過100%にする
        
        Find("Continue").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        Find("Gallery").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        Find("Start1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Find("Start2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Find("top_BG2").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,1);
        Find("information").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Find("logo1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Find("Mute/ON").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        Find("Mute/OFF").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

        
        // The chara and white sprites are turned off, not faded.
        Find("chara").GetComponent<SpriteRenderer>().enabled = false;
        Find("white").GetComponent<SpriteRenderer>().enabled = false;

    }
      
}
