/*
 * Runs one room of a Unity scene. Initialize first restores which objects are visible from the
 * saved FlagModel flags. It then registers L3_ClickEvent handlers for popups, item pickups, item
 * use and a five-step turn puzzle. Each step of progress sets a FlagModel flag, so a later
 * Initialize rebuilds the same state from those flags. The static TF keeps this room's transform
 * so the static OpenBox, and TrueBirdCollider, can reach the box objects; Initialize must run
 * before either is called. Several handlers check FlagModel2's StartFlag and return early, which
 * skips their dialogue events.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ChildRoomController : L3_MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share it and the most recent Initialize sets it; it stays null
    /// until Initialize reaches the assignment below.
    /// </summary>
    private static Transform TF;
    /// <summary>
    /// Turn inputs in click order: 1 for each right click, 0 for each left click. The OK handler
    /// compares the list against the answer and swaps in a new empty list on failure.
    /// </summary>
    private List<int> nejimakiNumbers = new List<int> ();
    public void Initialize()
    {
        Debug.Log("きました");
        // Runs before TF is assigned on the next line; NazoStart itself only uses this.transform.
        NazoStart();
        TF = this.transform;
        // Each flag block below hides or shows objects to match progress already saved, so they
        // mirror the state changes made by the click handlers further down.
        if (FlagModel.GetFlag(FlagModel.Key.GetHasamiFlow)){
            this.transform.Find("Extention/NejimakiTansu/Hasami").gameObject.SetActive(false);
            this.transform.Find("Hasami").gameObject.SetActive(false);
        }
        // The bird part colliders are enabled only once the box has been tried the first time;
        // otherwise they are switched off explicitly.
        if (FlagModel.GetFlag(FlagModel.Key.FirstBirdOpenFlow)){
            this.transform.Find("Extention/BirdNazo/BirdPopColider").gameObject.SetActive(false);
            TrueBirdCollider(true);
        }else{
            TrueBirdCollider(false);
        }
        if(FlagModel.GetFlag(FlagModel.Key.GetKagiFlow)){
            this.transform.Find("Extention/BirdNazo/boxValue/key").gameObject.SetActive(false);
        }
        // Mirrors what OpenBox does at run time: the lid swaps to the open version, and the OK
        // button and all four bird colliders are hidden.
        if(FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)){
            TF.Find("Box/Huta").gameObject.SetActive(false);
            TF.Find("Box/HutaSolu").gameObject.SetActive(true);
            TF.Find("Extention/BirdNazo/Resize/OK").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/wing/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/head/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/body/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/foot/colider").gameObject.SetActive(false);
        }
        if(FlagModel.GetFlag(FlagModel.Key.GetAburasashiFlow)){
            this.transform.Find("Extention/Wall/AburasahiFrow").gameObject.SetActive(false);
            this.transform.Find("AburasahiFrow").gameObject.SetActive(false);
        }
        if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlow)){
            this.transform.Find("Extention/Wall/WallNeji").gameObject.SetActive(false);
            this.transform.Find("WallNejiBig").gameObject.SetActive(false);
            this.transform.Find("Extention/Wall/driverColider").gameObject.SetActive(false);
        }
        if(FlagModel.GetFlag(FlagModel.Key.OpenDriverDoorFlow)){
            this.transform.Find("Extention/Wall/WallClose").gameObject.SetActive(false);
            this.transform.Find("WallClose").gameObject.SetActive(false);
        }
        // Order matters with the ClearNejimakiFlow block below: when both flags are set, that
        // later block hides right, left and OK again and keeps only Nejimaki shown.
        if(FlagModel.GetFlag(FlagModel.Key.UseNejimakiFlow)){
            this.transform.Find("Extention/NejimakiTansuEX/Nejimaki").gameObject.SetActive(true);
            this.transform.Find("Extention/NejimakiTansuEX/right").gameObject.SetActive(true);
            this.transform.Find("Extention/NejimakiTansuEX/left").gameObject.SetActive(true);
            this.transform.Find("Extention/NejimakiTansuEX/Resize/OK").gameObject.SetActive(true);
        }
        if(FlagModel.GetFlag(FlagModel.Key.GetRedBallFlow)){
            this.transform.Find("Extention/NejimakiTansuEX/NejimakiOpen/RedBall").gameObject.SetActive(false);
        }
        if(FlagModel.GetFlag(FlagModel.Key.ClearNejimakiFlow)){
            this.transform.Find("Extention/NejimakiTansuEX/Nejimaki").gameObject.SetActive(true);
            this.transform.Find("Extention/NejimakiTansuEX/right").gameObject.SetActive(false);
            this.transform.Find("Extention/NejimakiTansuEX/left").gameObject.SetActive(false);
            this.transform.Find("Extention/NejimakiTansuEX/Resize/OK").gameObject.SetActive(false);
        }
        // The last argument is false here and on most handlers; only the right and left turn
        // buttons pass true.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Direction/direction_back"), () => {
            EscapeGameManager.ChangeRoom("Corridor4");
        }, false);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Box"), () => {
            this.transform.Find("Extention/BirdNazo").GetComponent<PopupAnimationController>().View();
        }, false);
        // This handler only writes a log line.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/BirdNazo/blackAlpha"), () => {
            Debug.Log("とめてくれい");
        }, false);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/BirdNazo"), () => {
            // Once the key has been taken and the box contents are showing, clicks only show a
            // one-line message and then return, unless StartFlag is set.
            if(!FlagModel2.GetFlag(FlagModel2.Key.StartFlag)&&FlagModel.GetFlag(FlagModel.Key.GetKagiFlow)&&TF.Find("Extention/BirdNazo/boxValue").gameObject.activeSelf){
                if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                    return;
                }
                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,もう何も無いみたい。,マリー,hohoemi" ,clickWaitFlag = true}
                );
                return;
            }
            // First click after the box is opened: the bird view is swapped for the box contents
            // and the OK button is hidden, with a sound. Because it checks that boxValue is
            // inactive, it runs only once per visible state.
            if(FlagModel.GetFlag(FlagModel.Key.FirstBirdOpenFlow)&&FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)&&!TF.Find("Extention/BirdNazo/boxValue").gameObject.activeSelf){
                this.transform.Find("Extention/BirdNazo/BirdPopColider").gameObject.SetActive(false);
                TF.Find("Extention/BirdNazo/boxValue").gameObject.SetActive(true);
                TF.Find("Extention/BirdNazo/Bird").gameObject.SetActive(false);
                TF.Find("Extention/BirdNazo/Resize/OK").gameObject.SetActive(false);
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/picture"),0.4f);
            }else if (!FlagModel.GetFlag(FlagModel.Key.FirstBirdOpenFlow)&&!FlagModel.GetFlag(FlagModel.Key.GetKagiFlow)) {
                FlagModel.SetFlag(FlagModel.Key.FirstBirdOpenFlow, true);
                if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                    return;
                }
                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,この箱、開かないよ～,マリー,hohoemi", clickWaitFlag = true },
                    new EventData() { data = "TextView,何でも力ずくというのは\n関心しませんね・・・,レオーネ,joke" ,clickWaitFlag = true},
                    new EventData() { data = "TextView,はて、この鳥は・・・書斎の本棚で見かけたような・・・,レオーネ,huuum" ,clickWaitFlag = true}
                );
                TrueBirdCollider(true);
                this.transform.Find("Extention/BirdNazo/BirdPopColider").gameObject.SetActive(false);
            }
        }, false);
        // Closing the bird popup starts Story2 only when the box is open and the Story2 flag is
        // still false.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/BirdNazo/peke"), () => {
            this.transform.Find("Extention/BirdNazo").GetComponent<PopupAnimationController>().Hide();
            if(!FlagModel.GetFlag(FlagModel.Key.Story2)&&FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)){
                StoryController.StartStory("Story2");
            }
        }, false);
        // When the puzzle is cleared, View is called on both the NejimakiTansuEX popup and the
        // NejimakiTansu popup, in that order.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("HasamiColider"), () => {
            if(FlagModel.GetFlag(FlagModel.Key.ClearNejimakiFlow)){
                this.transform.Find("Extention/NejimakiTansuEX").GetComponent<PopupAnimationController>().View();
            }
            this.transform.Find("Extention/NejimakiTansu").GetComponent<PopupAnimationController>().View();
        }, false);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansu/peke"), () => {
            this.transform.Find("Extention/NejimakiTansu").GetComponent<PopupAnimationController>().Hide();
        }, false);
        // Pickup pattern shared with the key, Aburasashi and RedBall handlers. If ItemModel
        // refuses the pickup, a popup is shown and nothing changes. Otherwise a GetItem event is
        // queued, then dialogue, then the flag is saved and both the popup copy and the room copy
        // are hidden.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansu/Hasami"), () => {
            if(!ItemModel.IsEnableGet()){
                Popup_EnableGetPopup.View();
                return;
            }
            // The item grant and the dialogue are queued by two separate StartEvent calls, with
            // the grant first.
            EscapeGameManager.StartEvent(
                new EventData() { data = "GetItem,Hasami" ,clickWaitFlag = true}
            );
            EscapeGameManager.StartEvent(
                new EventData() { data = "TextView,わぁ、可愛いハサミ♪\nちょきちょき、チョッキン。,マリー,hohoemi" ,clickWaitFlag = true},
                new EventData() { data = "TextView,コラ！刃物で遊んではいけません,レオーネ,odoroki" ,clickWaitFlag = true},
                new EventData() { data = "TextView,んう、ごめんなさい……。,マリー,komari" ,clickWaitFlag = true},
                new EventData() { data = "TextView,良い子ですね。\nわかればいいのですよ,レオーネ,hohoemi" ,clickWaitFlag = true}
            );
            FlagModel.SetFlag(FlagModel.Key.GetHasamiFlow, true);
            this.transform.Find("Extention/NejimakiTansu/Hasami").gameObject.SetActive(false);
            this.transform.Find("Hasami").gameObject.SetActive(false);
        }, false);
        // Picking up the key hides it here, and GetKagiFlow turns later bird-popup clicks into the
        // "nothing left" message.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/BirdNazo/boxValue/key"), () => {
            if(!ItemModel.IsEnableGet()){
                Popup_EnableGetPopup.View();
                return;
            }
            EscapeGameManager.StartEvent(
                new EventData() { data = "GetItem,Kagi1" ,clickWaitFlag = true}
            );
            EscapeGameManager.StartEvent(
                new EventData() { data = "TextView,この鍵、せっかくだから\n持っておこう♪,マリー,warai" ,clickWaitFlag = true},
                new EventData() { data = "TextView,ちゃんと後で返してくださいよ。,レオーネ,hohoemi" ,clickWaitFlag = true}
            );
            FlagModel.SetFlag(FlagModel.Key.GetKagiFlow, true);
            this.transform.Find("Extention/BirdNazo/boxValue/key").gameObject.SetActive(false);
        }, false);
        // The room-level collider only opens the Wall popup; the item is used inside it.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("driverColider"), () => {
            this.transform.Find("Extention/Wall").GetComponent<PopupAnimationController>().View();
        }, false);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/Wall/peke"), () => {
            this.transform.Find("Extention/Wall").GetComponent<PopupAnimationController>().Hide();
        }, false);
        // Works only while "driver" is the selected item and has not been used yet. The colliders
        // and screws are hidden first.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/Wall/driverColider"), () => {
            Debug.Log("さあて");
            if(EscapeGameManager.selectedItemID == "driver" && !FlagModel.GetFlag(FlagModel.Key.UseDriverFlow)){
                    this.transform.Find("Extention/Wall/driverColider").gameObject.SetActive(false);
                    this.transform.Find("Extention/Wall/WallNeji").gameObject.SetActive(false);
                    this.transform.Find("WallNejiBig").gameObject.SetActive(false);
                // The driver leaves the bag and the selection is cleared only if
                // UseDriverFlowInFujin is also set; otherwise it stays in the bag. The bag view is
                // refreshed in both cases.
                if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin)){
                    ItemModel.UserLostItemByID("driver");
                    Layout_Game.AllNoSelecetd();
                }
                Layout_Game.UpdateItemBagView();
                FlagModel.SetFlag(FlagModel.Key.UseDriverFlow,true);
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/item_use"),0.4f);
                    EscapeGameManager.StartEvent(
                        new EventData(){data="TextView,んぅぅう……\nネジがうまく回らないよう。,マリー,komari",clickWaitFlag=true},
                        new EventData(){data="TextView,お嬢さん、私がやりましょう。,レオーネ,hohoemi",clickWaitFlag=true},
                        new EventData(){data="TextView,綺麗な手に傷がついてもいけませんからね。,レオーネ,warai",clickWaitFlag=true}
                        );
            }else if(!FlagModel.GetFlag(FlagModel.Key.UseDriverFlow)&&!FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                    return;
                }
                EscapeGameManager.StartEvent(
                    new EventData(){data="TextView,ここだけ板が貼り付けられてるわ？,マリー,pokan",clickWaitFlag=true},
                    new EventData(){data="TextView,貴方のような、お転婆な子供が\n壊してしまったのですよ。。,レオーネ,nigawarai",clickWaitFlag=true},
                    new EventData(){data="TextView,わ、私はやら……\nたまにやるかもしれない……。,マリー,komari",clickWaitFlag=true}
                    );
            }
            
        }, false);
        // The cover opens only after UseDriverFlow is set; before that, clicks do nothing. Opening
        // hides both copies of WallClose and saves OpenDriverDoorFlow, which Initialize restores.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/Wall/WallClose"), () => {
            if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlow)){
                Debug.Log("てすと");
                this.transform.Find("Extention/Wall/WallClose").gameObject.SetActive(false);
                this.transform.Find("WallClose").gameObject.SetActive(false);
                FlagModel.SetFlag(FlagModel.Key.OpenDriverDoorFlow, true);
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/picture"),0.4f);
            }
        }, false);
        // Same pickup sequence as Hasami: refusal check, GetItem, dialogue, flag, then both copies
        // hidden.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/Wall/AburasahiFrow"), () => {
            Debug.Log("いきます");
            if(!ItemModel.IsEnableGet()){
                Popup_EnableGetPopup.View();
                return;
            }
            EscapeGameManager.StartEvent(
                new EventData() { data = "GetItem,Aburasashi" ,clickWaitFlag = true}
            );
            EscapeGameManager.StartEvent(
                new EventData() { data = "TextView,何の入れ物なんだろう？,マリー,komari" ,clickWaitFlag = true},
                new EventData() { data = "TextView,油さしのようですね。\nただ、中身が入ってないようですね,レオーネ,joke" ,clickWaitFlag = true}
            );
            FlagModel.SetFlag(FlagModel.Key.GetAburasashiFlow, true);
            this.transform.Find("Extention/Wall/AburasahiFrow").gameObject.SetActive(false);
            this.transform.Find("AburasahiFrow").gameObject.SetActive(false);
        }, false);
        // Moves from the NejimakiTansu popup to the NejimakiTansuEX popup by hiding one and
        // showing the other.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansu/TansuColider"), () => {
            this.transform.Find("Extention/NejimakiTansu").GetComponent<PopupAnimationController>().Hide();
            this.transform.Find("Extention/NejimakiTansuEX").GetComponent<PopupAnimationController>().View();
        }, false);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/peke"), () => {
            this.transform.Find("Extention/NejimakiTansuEX").GetComponent<PopupAnimationController>().Hide();
        }, false);
        // Three states. Once cleared, each click reveals NejimakiOpen with a door sound. While
        // holding "nejimaki" and before it is used, the item is inserted. Otherwise a hint
        // dialogue is shown.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/TansuColider"), () => {
            if(FlagModel.GetFlag(FlagModel.Key.ClearNejimakiFlow)){
                this.transform.Find("Extention/NejimakiTansuEX/NejimakiOpen").gameObject.SetActive(true);
                this.transform.Find("Extention/NejimakiTansuEX/Nejimaki").gameObject.SetActive(false);
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/slide_door"),0.4f);
            }else if(EscapeGameManager.selectedItemID == "nejimaki" && !FlagModel.GetFlag(FlagModel.Key.UseNejimakiFlow)){
                // This check comes before any change, so while StartFlag is set the item is
                // neither consumed nor inserted.
                if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                    return;
                }
                this.transform.Find("Extention/NejimakiTansuEX/Nejimaki").gameObject.SetActive(true);
                this.transform.Find("Extention/NejimakiTansuEX/right").gameObject.SetActive(true);
                this.transform.Find("Extention/NejimakiTansuEX/left").gameObject.SetActive(true);
                this.transform.Find("Extention/NejimakiTansuEX/Resize/OK").gameObject.SetActive(true);
                // Inserting consumes the item, refreshes the bag, clears the selection and shows
                // the turn controls that Initialize restores from UseNejimakiFlow.
                ItemModel.UserLostItemByID("nejimaki");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseNejimakiFlow,true);
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/mono_in"),0.4f);
                    EscapeGameManager.StartEvent(
                        new EventData(){data="TextView,あ、ネジ巻きがピッタリ入った！,マリー,warai",clickWaitFlag=true}
                        );
            }else if(!FlagModel.GetFlag(FlagModel.Key.UseNejimakiFlow)&&!FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                    return;
                }
                EscapeGameManager.StartEvent(
                    new EventData(){data="TextView,いかにも何か挿し込んで欲しそうな穴があるよ。,マリー,pokan",clickWaitFlag=true},
                    new EventData(){data="TextView,では、そこに入りそうな何かを探しましょうか。,レオーネ,hohoemi",clickWaitFlag=true}
                    );
            }
        }, false);
        // Each click plays the sound, starts a -360 rotation and records 1. A right click followed
        // by a left click gives [1, 0].
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/right"), () => {
            L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/zenmai"),0.4f);
            NejiTurnRight();
            nejimakiNumbers.Add(1);
        }, true);
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/left"), () => {
            L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/zenmai"),0.4f);
            NejiTurnLeft();
            nejimakiNumbers.Add(0);
        }, true);
        // Checks the recorded turns. Only exactly five entries equal to 0,1,1,0,1 succeed, which
        // is the clicks left, right, right, left, right. Four correct clicks, or a sixth click of
        // any kind, falls to the failure branch.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/Resize/OK"), () => {
            // Writes each recorded value to the log.
            foreach (int r in nejimakiNumbers)
            {
                Debug.Log(r + "Value");
            }
            if(nejimakiNumbers.Count == 5){
                if(nejimakiNumbers[0] == 0 && nejimakiNumbers[1] == 1 && nejimakiNumbers[2] == 1 && nejimakiNumbers[3] == 0 && nejimakiNumbers[4] == 1){
                    // On success the list is left as it is, but the turn buttons and OK are
                    // hidden, so no further input is recorded. ClearNejimakiFlow then makes the
                    // drawer open on click.
                    this.transform.Find("Extention/NejimakiTansuEX/right").gameObject.SetActive(false);
                    this.transform.Find("Extention/NejimakiTansuEX/left").gameObject.SetActive(false);
                    this.transform.Find("Extention/NejimakiTansuEX/Resize/OK").gameObject.SetActive(false);
                    FlagModel.SetFlag(FlagModel.Key.ClearNejimakiFlow, true);
                    L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/success"),0.4f);
                    EscapeGameManager.StartEvent(
                        new EventData(){data="TextView,正解のようですね。,レオーネ,warai",clickWaitFlag=true}
                        );
                }else{
                    // A wrong sequence of the right length also starts over with an empty list, so
                    // the player must enter all five turns again.
                    nejimakiNumbers = new List<int> ();
                    L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/hazure"),0.4f);
                    EscapeGameManager.StartEvent(
                        new EventData(){data="TextView,不正解のようですね。,レオーネ,komari",clickWaitFlag=true}
                        );
                }
            }else{
                // Wrong count, including zero clicks: the list is emptied and the same failure
                // sound and message play.
                nejimakiNumbers = new List<int> ();
                L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/hazure"),0.4f);
                    EscapeGameManager.StartEvent(
                        new EventData(){data="TextView,不正解のようですね。,レオーネ,komari",clickWaitFlag=true}
                        );
            }
            
        }, false);
        // Same pickup check. Here the object is hidden before GetRedBallFlow is saved; Initialize
        // hides it again from that flag.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/NejimakiOpen/RedBall"), () => {
            if(!ItemModel.IsEnableGet()){
                Popup_EnableGetPopup.View();
                return;
            }
            EscapeGameManager.StartEvent(
                new EventData() { data = "GetItem,redBall" ,clickWaitFlag = true}
            );
            EscapeGameManager.StartEvent(
                new EventData() { data = "TextView,赤い玉みっけ！\n持っておこう♪,マリー,warai" ,clickWaitFlag = true}
            );
            this.transform.Find("Extention/NejimakiTansuEX/NejimakiOpen/RedBall").gameObject.SetActive(false);
            FlagModel.SetFlag(FlagModel.Key.GetRedBallFlow, true);
        }, false);
        // Clicks on the open drawer show the "nothing left" message only after the red ball is
        // taken and when StartFlag is off; before that they do nothing.
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/NejimakiTansuEX/NejimakiOpen"), () => {
            if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag)){
                return;
            }
            if(FlagModel.GetFlag(FlagModel.Key.GetRedBallFlow)){
                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,もう何も無いみたい。,マリー,hohoemi" ,clickWaitFlag = true}
                );
            }
        }, false);
    }

    /// <summary>
    /// Sets the four bird part colliders (wing, head, body, foot) to the same state through TF, so
    /// it needs Initialize to have assigned TF.
    /// </summary>
    public void TrueBirdCollider(bool flg){
        if(flg){
            TF.Find("Extention/BirdNazo/Bird/wing/colider").gameObject.SetActive(true);
            TF.Find("Extention/BirdNazo/Bird/head/colider").gameObject.SetActive(true);
            TF.Find("Extention/BirdNazo/Bird/body/colider").gameObject.SetActive(true);
            TF.Find("Extention/BirdNazo/Bird/foot/colider").gameObject.SetActive(true);
        }else{
            TF.Find("Extention/BirdNazo/Bird/wing/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/head/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/body/colider").gameObject.SetActive(false);
            TF.Find("Extention/BirdNazo/Bird/foot/colider").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Finds BairdNazoController on the BirdNazo popup and initializes it. It uses this.transform,
    /// so it works before TF is set.
    /// </summary>
    public void NazoStart(){
        Debug.Log("なぞはじめます");
        this.transform.Find("Extention/BirdNazo").GetComponent<BairdNazoController>().Initialize();
    }

    /// <summary>
    /// Static entry point that opens the box. It saves OpenBoxFlow and swaps the lid through TF, so
    /// it depends on an earlier Initialize. Unlike the Initialize path, it hides the whole Bird
    /// object and leaves Resize/OK alone; the next bird-popup click hides OK.
    /// </summary>
    static public void OpenBox(){
        Debug.Log("てすとーーーーーーーーーーーーー");
        L3_Sound.PlaySEAutoChannel((AudioClip)Resources.Load("Global/Sound/success"),0.4f);
        FlagModel.SetFlag(FlagModel.Key.OpenBoxFlow, true);
        TF.Find("Box/Huta").gameObject.SetActive(false);
        TF.Find("Box/HutaSolu").gameObject.SetActive(true);
        TF.Find("Extention/BirdNazo/Bird").gameObject.SetActive(false);
        TF.Find("Extention/BirdNazo/Bird/wing/colider").gameObject.SetActive(false);
        TF.Find("Extention/BirdNazo/Bird/head/colider").gameObject.SetActive(false);
        TF.Find("Extention/BirdNazo/Bird/body/colider").gameObject.SetActive(false);
        TF.Find("Extention/BirdNazo/Bird/foot/colider").gameObject.SetActive(false);
    }
    /// <summary>
    /// Queues a 0.3-second linear animation under key "Animation1" through the base class. It
    /// passes 360 where NejiTurnRight passes -360, and that sign is the only difference between the
    /// two methods.
    /// </summary>
    public void NejiTurnLeft()
    {
        string key = "Animation1";
        float time = 0.3F;
        Func<float, float, float, float, float> easeFunc = L3_Easing.Linear;
        base.AddAnimationTask
        (
            key, time, 0f, 0f, 0f, 0f, 360f, easeFunc,()=>
            {
                // The three callbacks other than the value callback do nothing.
                return;
            },
            () =>
            {
                return;
            },
            r =>
            {
                // Writes each value the animation delivers as the Z Euler angle of NajimakiFrow,
                // with X and Y fixed at 0.
                this.transform.Find("Extention/NejimakiTansuEX/Nejimaki/NajimakiFrow").eulerAngles = new Vector3(0, 0, r);
                return;
            },()=>{
                return;
            }
        );
    }
    /// <summary>
    /// Same as NejiTurnLeft but with -360, and it uses the same "Animation1" key.
    /// </summary>
    public void NejiTurnRight()
    {
        string key = "Animation1";
        float time = 0.3F;
        Func<float, float, float, float, float> easeFunc = L3_Easing.Linear;
        base.AddAnimationTask
        (
            key, time, 0f, 0f, 0f, 0f, -360f, easeFunc,()=>
            {
                return;
            },
            () =>
            {
                return;
            },
            r =>
            {
                // Same Z-only rotation write as in NejiTurnLeft, driven by the values from the
                // -360 animation.
                this.transform.Find("Extention/NejimakiTansuEX/Nejimaki/NajimakiFrow").eulerAngles = new Vector3(0, 0, r);
                return;
            },()=>{
                return;
            }
        );
    }
}
