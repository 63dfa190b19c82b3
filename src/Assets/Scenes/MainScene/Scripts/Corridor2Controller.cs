/*
 * Sets up the second corridor view: moves to Corridor3, Corridor1 and the closet, plus a locked
 * door to Living. The door opens directly once UseKagi1Flow is set; until then it shows a popup.
 * In that popup, using the selected Kagi1 consumes the key and sets the flag, and after that the
 * same tap leads to Living.
 */
using UnityEngine;
using UnityEngine.UI;

public class Corridor2Controller : L3_MonoBehaviour {
    public void Initialize() {
        Debug.Log("Room2ControllerのInitialize");
        //後ろに移動

        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("Corridor3");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

        //左に移動
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_left"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("Corridor1");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

        //クローゼットへ
        L3_ClickEvent.SetOnClickEvent(transform.Find("nankinColider"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("Corridor2_Closet");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

        //扉

        L3_ClickEvent.SetOnClickEvent(transform.Find("doorColider"), () => {
            Debug.Log("どう");
            // Once the key has been used, the door is a plain path to Living with a door sound.
            if (FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow)) {
                EscapeGameManager.ChangeRoom("Living");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            } else {
                // Before that, tapping the door opens a close-up popup that holds the key
                // collider.
                transform.Find("Extention/ExtentionForImaDoor").GetComponent<PopupAnimationController>().View();
            }
        }, false);


        //消す
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionForImaDoor/peke"), () => {
            // The close button on the popup only hides it.
            transform.Find("Extention/ExtentionForImaDoor").GetComponent<PopupAnimationController>().Hide();
        }, false);

        //ドアにタップ　入る
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionForImaDoor/doorColiderForIma"), () => {
            Debug.Log("使う" + FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow));
          
            //鍵使う
            if (EscapeGameManager.selectedItemID == "Kagi1" && FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow) == false) {
                ItemModel.UserLostItemByID("Kagi1");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip, 0.4f);
                EscapeGameManager.StartEvent(new EventData[]{
                    new EventData{data="TextView,開いた！\n鍵が開いたよ、レオーネ！,マリー,withWarai",clickWaitFlag=true},
                    new EventData{data="TextView,おめでとうございますお嬢さん。,レオーネ,hohoemi",clickWaitFlag=true},
                    new EventData{data="TextView,ドアを開けるのは執事の役目。\nお嬢様、どうぞ中へ。,レオーネ,joke",clickWaitFlag=true},
                    new EventData{data="TextView,ふふ♪\nお姫様になった気分！,マリー,warai",clickWaitFlag=true},
                 });
               
                // The flag is set after the dialogue is queued, so the next tap in the popup takes
                // the Living branch.
                FlagModel.SetFlag(FlagModel.Key.UseKagi1Flow, true);
            }
            else if(FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow)) {
                // The popup is hidden before the room change so it is not left open.
                transform.Find("Extention/ExtentionForImaDoor").GetComponent<PopupAnimationController>().Hide();
                EscapeGameManager.ChangeRoom("Living");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }else if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == false && FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow) == false) {
                
                // The locked-door line is skipped once StartFlag is set.
                EscapeGameManager.StartEvent(new EventData[]{
                    new EventData{data="TextView,んぅ、鍵がかかってて開かない……。,マリー,komari",clickWaitFlag=true},
             });
            }
        }, false);

    }
}
