/*
 * Sets up one corridor room each time Initialize runs. It first restores the visible state of
 * objects from saved FlagModel flags, then binds click handlers for two navigation arrows, two
 * locked doors with zoom-in popups, a collectable object and a wall picture. Each puzzle handler
 * checks EscapeGameManager.selectedItemID and a flag, changes scene objects, sets the flag and
 * queues dialogue through EscapeGameManager.StartEvent. The same flags therefore drive both the
 * live change and its restoration on the next Initialize. The wall picture uses a chained
 * animation: PictureFallAnimation1 drops it, then calls PictureFallAnimation2, which fades it out,
 * fades the second picture in and finally records FallWallPicture.
 */
using UnityEngine;

public class Corridor4Controller : L3_MonoBehaviour
{
    #region Public Method

    /// <summary>
    /// The flag checks come before any handler is bound, so objects already used or collected
    /// appear in their end state when the room is entered again; each block mirrors the state that
    /// a handler below leaves behind.
    /// </summary>
    public void Initialize()
    {
        if (FlagModel.GetFlag(FlagModel.Key.GetRoundWoodFlow))
        {
            transform.Find("doorknob").gameObject.SetActive(false);
        }

        if (FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow))
        {
            transform.Find("Extention/ExtentionChildRoom/doanobuAtRoom").gameObject.SetActive(true);
        }

        // FallWallPicture is set only when the fade has fully finished, so this block restores the
        // final state: the first picture hidden and the second active at full alpha.
        if (FlagModel.GetFlag(FlagModel.Key.FallWallPicture))
        {
            transform.Find("WallPicture1").gameObject.SetActive(false);

            transform.Find("WallPicture2").gameObject.SetActive(true);
            transform.Find("WallPicture2").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);

        }

        // PictureFallAnimationFlow is set as soon as the fall starts, so this also covers
        // re-entering between the start and the end of the animation, by writing both end alphas
        // directly.
        if (FlagModel.GetFlag(FlagModel.Key.PictureFallAnimationFlow))
        {
            transform.Find("WallPicture1").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
            transform.Find("WallPicture2").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
        }

        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), delegate
          {
              EscapeGameManager.ChangeRoom("Corridor3");
          }, false);

        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_right"), delegate
         {
             EscapeGameManager.ChangeRoom("Corridor5");
         }, false);

        // When ItemModel.IsEnableGet() is false, this only shows a popup and returns, so no item,
        // flag or object changes. Otherwise it queues GetItem, then the dialogue, hides the object
        // and sets GetRoundWoodFlow, which also keeps the object hidden on later Initialize calls.
        L3_ClickEvent.SetOnClickEvent(transform.Find("doorknob"), delegate
        {
            Debug.Log("ゲット");

            if (ItemModel.IsEnableGet() == false)
            {
                Popup_EnableGetPopup.View();
                return;
            }

            EscapeGameManager.StartEvent
            (
              new EventData() { data = "GetItem,Maruiki", clickWaitFlag = true }
            );


            EscapeGameManager.StartEvent(
              new EventData() { data = "TextView,あっ、まんまるい木だ。,マリー,withWarai", clickWaitFlag = true },
              new EventData() { data = "TextView,いいものを見つけましたね。,レオーネ,hohoemi", clickWaitFlag = true },
              new EventData() { data = "TextView,真ん中に小さな穴が開いてる。\nまるで車の車輪みたい！,マリー,warai", clickWaitFlag = true }
            );

            transform.Find("doorknob").gameObject.SetActive(false);
            FlagModel.SetFlag(FlagModel.Key.GetRoundWoodFlow, true);
        },false);


        // Door to ChildRoom: once UseDoanobuFlow is set, a click enters the room directly with a
        // door sound; before that, it opens the zoom-in popup where the item can be used.
        L3_ClickEvent.SetOnClickEvent(transform.Find("doorColider"), delegate
        {
            if (FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow))
            {
                EscapeGameManager.ChangeRoom("ChildRoom");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }
            else
            {
                transform.Find("Extention/ExtentionChildRoom").GetComponent<PopupAnimationController>().View();
            }
        }, false);

        // Plays a remark on the fallen picture only after the fall has started and only while
        // FlagModel2's StartFlag is off; either guard returns with no effect.
        L3_ClickEvent.SetOnClickEvent(transform.Find("WallPicture2"), delegate
        {
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) return;
            if (FlagModel.GetFlag(FlagModel.Key.PictureFallAnimationFlow) == false) return;

            EscapeGameManager.StartEvent
                (
                    new EventData() { data = "TextView,後で私が直しておきましょう,レオーネ,joke", clickWaitFlag = true }
                );

        },false);


        // The Study door follows the same pattern as the ChildRoom door, but is keyed on
        // UseHasamiFlow.
        L3_ClickEvent.SetOnClickEvent(transform.Find("syosaiDoorColider"), delegate
        {
            if (FlagModel.GetFlag(FlagModel.Key.UseHasamiFlow))
            {
                EscapeGameManager.ChangeRoom("Study");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }
            else
            {
                transform.Find("Extention/ExtentionSyosaiDoor").GetComponent<PopupAnimationController>().View();
            }

        },false);

        // Closes the Study popup without touching any flag.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSyosaiDoor/peke"), delegate
        {

            transform.Find("Extention/ExtentionSyosaiDoor").GetComponent<PopupAnimationController>().Hide();

        }, false);

        // Cutting the rope needs the selected item ID to be exactly "Hasami" while UseHasamiFlow
        // is still false; every other case, including no selection, plays the line about the tight
        // knot.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSyosaiDoor/Nawa"), delegate
        {

            Debug.Log(EscapeGameManager.selectedItemID);

            if (EscapeGameManager.selectedItemID == "Hasami" && FlagModel.GetFlag(FlagModel.Key.UseHasamiFlow) == false)
            {
                transform.Find("Extention/ExtentionSyosaiDoor/Nawa").gameObject.SetActive(false);

                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();

                FlagModel.SetFlag(FlagModel.Key.UseHasamiFlow, true);

                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/cutting") as AudioClip, 0.4f);

                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,ハサミで切ってもいいよね！,マリー,warai", clickWaitFlag = true },
                    new EventData() { data = "TextView,はぁ、また私の仕事が増えてしまいますね…,レオーネ,joke", clickWaitFlag = true },
                    new EventData() { data = "TextView,しかし、可愛らしいレディの頼みは断れません。,レオーネ,tere", clickWaitFlag = true },
                    new EventData() { data = "TextView,レオーネ大好き！,マリー,nikoniko", clickWaitFlag = true }
                            );
            }
            else
            {
                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,結び目が固くて、ほどけそうにないや……。,マリー,komari", clickWaitFlag = true }
                        );
            }

        }, false);

        // Clicking the open popup itself enters Study once UseHasamiFlow is set; before that, this
        // click does nothing.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSyosaiDoor"), delegate
        {
            if (FlagModel.GetFlag(FlagModel.Key.UseHasamiFlow))
            {
                EscapeGameManager.ChangeRoom("Study");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }

        }, false);

        // This works the same way for ChildRoom, keyed on UseDoanobuFlow.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChildRoom"), delegate
        {
            if (FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow))
            {
                EscapeGameManager.ChangeRoom("ChildRoom");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }

        }, false);


        // The flag is set right after the animation is started rather than at its end, so further
        // clicks during the 0.3 s wait and the fall return early instead of starting a second
        // fall.
        L3_ClickEvent.SetOnClickEvent(transform.Find("WallPicture1"), delegate
        {
            if (FlagModel.GetFlag(FlagModel.Key.PictureFallAnimationFlow)) return;

            PictureFallAnimation1();

            FlagModel.SetFlag(FlagModel.Key.PictureFallAnimationFlow, true);

        }, false);


        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChildRoom/peke"), delegate
         {
             transform.Find("Extention/ExtentionChildRoom").GetComponent<PopupAnimationController>().Hide();

         }, false);

        // There are three outcomes. With "Doanobu" selected and the flag unset, the item is
        // placed, removed from the bag and the flag set. With StartFlag off and the flag unset, a
        // hint plays. Every other case enters ChildRoom, which includes the state after placement
        // and also the state where StartFlag is on and nothing has been placed.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChildRoom/doanobuColider"), delegate
         {
             if (EscapeGameManager.selectedItemID == "Doanobu" && !FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow))
             {
                 // Initialize re-enables this same object when UseDoanobuFlow is set, so the
                 // placement survives leaving the room.
                 transform.Find("Extention/ExtentionChildRoom/doanobuAtRoom").gameObject.SetActive(true);
                 // The item is removed before the bag view is refreshed and the selection is
                 // cleared.
                 ItemModel.UserLostItemByID("Doanobu");
                 Layout_Game.UpdateItemBagView();
                 Layout_Game.AllNoSelecetd();

                 FlagModel.SetFlag(FlagModel.Key.UseDoanobuFlow, true);

                 L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);

                 EscapeGameManager.StartEvent(
                     new EventData() { data = "TextView,わぁい！これで入れるよ！,マリー,warai", clickWaitFlag = true },
                     new EventData() { data = "TextView,ドアは私が開けましょう。\nさぁ、中へどうぞ。,レオーネ,joke", clickWaitFlag = true },
                     new EventData() { data = "TextView,あら！ありがとうレオーネ♪,マリー,nikoniko", clickWaitFlag = true }
                         );
             }
             else if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag) && !FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow))
             {
                 EscapeGameManager.StartEvent(
                     new EventData() { data = "TextView,ドアノブがないと部屋に入れない……。,マリー,komari", clickWaitFlag = true },
                     new EventData() { data = "TextView,何かドアノブの代わりにならないでしょうかね？,レオーネ,notice", clickWaitFlag = true }
                         );
             }
             else
             {
                 EscapeGameManager.ChangeRoom("ChildRoom");
                 L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
             }

         }, false);
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Moves WallPicture1 along local y from 110 to -40, a 150-unit drop over 0.2 s after a 0.3 s
    /// wait, with QuadraticIn easing. The update copies x and z back each time, so only the height
    /// changes. Its once-only final callback starts PictureFallAnimation2, so the fall and the
    /// fades run one after the other.
    /// </summary>
    public void PictureFallAnimation1()
    {
        AddAnimationTask(
        "Animation1",
        0.3f,                                   //ウエイト
        0.2f,                                   //アニメーション時間
        0,                                      //ループ起点
        0,                                      //ループ間隔
        110,                                    //開始の値
        -40,                                    //目的の値
        L3_Easing.QuadraticIn,                 //イージング
        delegate { },//開始の時の処理
        delegate                                //終点にて呼ばれる
        {

        },
        delegate(float r)                       //更新
        {
            transform.Find("WallPicture1").localPosition =
                                new Vector3(transform.Find("WallPicture1").localPosition.x, r, transform.Find("WallPicture1").localPosition.z);
        },
        delegate
        {
           PictureFallAnimation2();
        }    //アニメ終了後、１回のみ呼ばれる

        );
    }

    /// <summary>
    /// Adds two tasks with the same 0.2 s wait and 0.15 s duration: fade1 takes WallPicture1's
    /// alpha from 1 to 0, and fade2 takes WallPicture2's alpha from 0 to 1.
    /// </summary>
    public void PictureFallAnimation2()
    {
        AddAnimationTask(
        "fade1",
        0.2f,                                   //ウエイト
        0.15f,                                   //アニメーション時間
        0,                                      //ループ起点
        0,                                      //ループ間隔
        1,                                    //開始の値
        0,                                    //目的の値
        L3_Easing.Linear,                 //イージング
        delegate { },//開始の時の処理
        delegate                                //終点にて呼ばれる
        {

        },
        delegate(float r)                       //更新
        {
            transform.Find("WallPicture1").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, r);
        },
        delegate
        {

        }    //アニメ終了後、１回のみ呼ばれる

        );

        AddAnimationTask(
        "fade2",
        0.2f,                                   //ウエイト
        0.15f,                                   //アニメーション時間
        0,                                      //ループ起点
        0,                                      //ループ間隔
        0,                                    //開始の値
        1,                                    //目的の値
        L3_Easing.Linear,                 //イージング
        delegate { },//開始の時の処理
        delegate                                //終点にて呼ばれる
        {
            // Initialize activates WallPicture2 directly once FallWallPicture is set, so this
            // activation only matters during the live animation.
            transform.Find("WallPicture2").gameObject.SetActive(true);


        },
        delegate(float r)                       //更新
        {
            transform.Find("WallPicture2").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, r);
        },
        delegate
        {
            // The fall becomes permanent here. FallWallPicture is set after the dialogue is
            // queued, and Initialize reads it to show the fallen picture on re-entry.
            EscapeGameManager.StartEvent(
            new EventData() { data = "TextView,わわっ！,マリー,odoroki", clickWaitFlag = true },
            new EventData() { data = "TextView,ふぅ、屋敷の物を壊さないで下さいね,レオーネ,nigawarai", clickWaitFlag = true }
                );
            FlagModel.SetFlag(FlagModel.Key.FallWallPicture, true);
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/object") as AudioClip, 0.4f);

        }    //アニメ終了後、１回のみ呼ばれる

        );


    }

    #endregion
}
