/*
 * Sets up a corridor room with an arrow back to Corridor4 and a locked door to HostRoom. A door
 * click either enters HostRoom once OpenForSyuinDoorFlow is set or opens a zoom-in popup. Inside
 * the popup, using the item "key2" consumes it, sets that flag and plays the unlock dialogue;
 * after that, the same click area enters the room.
 */
using UnityEngine;

public class Corridor5Controller : MonoBehaviour {

    #region Public Method

    public void Initialize()
    {
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_right"), delegate
         {
             EscapeGameManager.ChangeRoom("Corridor4");
         },false);

        L3_ClickEvent.SetOnClickEvent(transform.Find("doorColider"), delegate
         {
             if (FlagModel.GetFlag(FlagModel.Key.OpenForSyuinDoorFlow))
             {
                 EscapeGameManager.ChangeRoom("HostRoom");
                 L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
             }
             else
             {
                 transform.Find("Extention/ExtentionForImaDoor").GetComponent<PopupAnimationController>().View();
             }

         },false);

        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionForImaDoor/peke"), delegate
         {
                 transform.Find("Extention/ExtentionForImaDoor").GetComponent<PopupAnimationController>().Hide();
         },false);

        // The first branch also checks the flag, so "key2" cannot be consumed twice. After
        // unlocking, the player stays in this room, and only the next click reaches the else-if
        // branch and changes room.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionForImaDoor/extentionDoorColider"), delegate
        {
            if (EscapeGameManager.selectedItemID == "key2" && !FlagModel.GetFlag(FlagModel.Key.OpenForSyuinDoorFlow))
            {
                // The key is removed before the bag view is refreshed and the selection is
                // cleared.
                ItemModel.UserLostItemByID("key2");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();

                FlagModel.SetFlag(FlagModel.Key.OpenForSyuinDoorFlow, true);

                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip, 0.4f);

                EscapeGameManager.StartEvent(
                    new EventData() { data = "TextView,やったぁ！鍵が開いた！,マリー,warai", clickWaitFlag = true },
                    new EventData() { data = "TextView,ドアを開けましょう。\nお嬢さん、どうぞ中へ。,レオーネ,warai", clickWaitFlag = true },
                    new EventData() { data = "TextView,ありがとうレオーネ♪,マリー,withWarai", clickWaitFlag = true }
                        );

            }
            else if (FlagModel.GetFlag(FlagModel.Key.OpenForSyuinDoorFlow))
            {
                EscapeGameManager.ChangeRoom("HostRoom");
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door_open") as AudioClip, 0.4f);
            }
            else
            {
                // Any other selected item, or none, leaves the door locked and only plays a line.
                EscapeGameManager.StartEvent(
                   new EventData() { data = "TextView,鍵がかかっていて開かない……。,マリー,warai", clickWaitFlag = true }
                       );
            }

        },false);
    }

    #endregion
}
