/*
 * Sets up the first corridor view: a move to Corridor2, ladder and rope objects shown from saved
 * flags, and click handlers for the hole, the lady's room and the painting. The hole handler
 * checks its branches in order, first by selected item and then by FlagModel and FlagModel2 flags.
 * Using Hashigo or rope consumes the item and sets its flag. With StartFlag and UseRopeFlow both
 * set, the hole leads to WineCellar, and FujinRoom opens only after the ladder is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class Corridor1Controller : MonoBehaviour {
    public void Initialize() {
        Debug.Log("Corridor1ControllerのInitialize");



        //左に移動
        L3_ClickEvent.SetOnClickEvent(transform.Find("Omote/Direction/direction_left"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("Corridor2");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

        //梯子使用後反映
       

        if (FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow)) {
            transform.Find("Omote/Hashigo").gameObject.SetActive(true);
        }

        // These two checks run in order, so ropeFlow stays hidden while StartFlag is false even if
        // UseRopeFlow is true.
        if (FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow)) {
            transform.Find("Omote/ropeFlow").gameObject.SetActive(true);
        }

        if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
            transform.Find("Omote/ropeFlow").gameObject.SetActive(false);
        }

        //梯子を使う
        L3_ClickEvent.SetOnClickEvent(transform.Find("Omote/HshigoColider"), () => {
            Debug.Log(FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow));
            // Only the first matching branch runs, so a selected Hashigo or rope is used up before
            // any dialogue branch is considered.
            if (EscapeGameManager.selectedItemID == "Hashigo" && FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow) == false) {
                transform.Find("Omote/Hashigo").gameObject.SetActive(true);
                // Remove the item, refresh the bag view, then clear the selection, the same order
                // as in the rope branch.
                ItemModel.UserLostItemByID("Hashigo");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseHashigoFlow, true);
                // Story3 starts only if its flag is not already set.
                if (!FlagModel.GetFlag(FlagModel.Key.Story3)) {
                    StoryController.StartStory("Story3");
                }
            }else if (EscapeGameManager.selectedItemID == "rope" && FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow) == false) {
                ItemModel.UserLostItemByID("rope");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                //ロープ使ったら
                
                transform.Find("Omote/ropeFlow").gameObject.SetActive(true);
               
                FlagModel2.SetFlag(FlagModel2.Key.UseRopeFlow, true);

                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/throw") as AudioClip, 0.4f);

                EscapeGameManager.StartEvent(new EventData[]{
                new EventData{data="TextView,ロープを使えば下に降りれそうね！,マリー,ikari",clickWaitFlag=true},
                new EventData{data="TextView,少し……\nいや、かなり怖いけど……。,マリー,tere",clickWaitFlag=true},
                new EventData{data="TextView,行かなくちゃ！,マリー,ikari",clickWaitFlag=true},
             });

            } else if(FlagModel2.GetFlag(FlagModel2.Key.StartFlag) && FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow) == false) {
                EscapeGameManager.StartEvent(new EventData[]{
                new EventData{data="TextView,この下…ワインセラーのようね,マリー,pokan",clickWaitFlag=true},
                new EventData{data="TextView,何とか降りれないかしら！,マリー,ikari",clickWaitFlag=true},
                 });
                // TapText1 records that this hint was shown while StartFlag was set and no rope
                // had been used.
                FlagModel2.SetFlag(FlagModel2.Key.TapText1, true);
            }
            else if (FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow) && FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                // With StartFlag and the rope both in place, the hole becomes the way down to the
                // wine cellar.
                EscapeGameManager.ChangeRoom("WineCellar");
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow) && !FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) { 
                
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                    return;
                }

                // Shown while neither the ladder has been used nor StartFlag is set.
                EscapeGameManager.StartEvent(new EventData[]{
                new EventData{data="TextView,わわっ、深い穴！,マリー,odoroki",clickWaitFlag=true},
                new EventData{data="TextView,これではあちらに行けませんね。,レオーネ,huuum",clickWaitFlag=true},
             });

            }
            

        }, false);

        //夫人の部屋移動


        L3_ClickEvent.SetOnClickEvent(transform.Find("Omote/FujinColider"), () => {
            // The lady's room is reachable only after the ladder has been placed.
            if (FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow)) {
                Debug.Log("夫人の部屋へ");
                EscapeGameManager.ChangeRoom("FujinRoom");
            } else {
                EscapeGameManager.StartEvent(new EventData[]{
                    new EventData{data="TextView,あっちには何があるんだろう？,マリー,pokan",clickWaitFlag=true},
                    
             });
            }

        }, false);

        //絵画をタップ



        L3_ClickEvent.SetOnClickEvent(transform.Find("Omote/KaigaColider"), () => {
            // The painting dialogue plays only after the ladder is used and before StartFlag is
            // set.
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                return;
            }
            if (!FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow)) {
                return;
            }
            EscapeGameManager.StartEvent(new EventData[]{
                    new EventData{data="TextView,綺麗な絵画♪,マリー,warai",clickWaitFlag=true},
                    new EventData{data="TextView,その歳で、もう芸術に興味が\nお有りなんですね。,レオーネ,warai",clickWaitFlag=true},
                    new EventData{data="TextView,むぅ、バカにしないでよ！,マリー,ikari",clickWaitFlag=true},

             });

         }, false);
    }
}
