/*
 * Wires the cellar room's taps when Initialize is called. The back arrow moves to Corridor1, the
 * newspaper starts Story10, and the door plays two dialogue lines.
 */
using UnityEngine;
using UnityEngine.UI;

// 地下室
public class WineCellarController : MonoBehaviour
{
    public void Initialize()
    {
        L3_ClickEvent.SetOnClickEvent
        (
            this.transform.Find("Direction/direction_back"),
            () => EscapeGameManager.ChangeRoom("Corridor1")
        );

        L3_ClickEvent.SetOnClickEvent(this.transform.Find("Shinbunshi"),() =>
        {
            Debug.Log("ストーリーだします");
            if (!FlagModel2.GetFlag(FlagModel2.Key.Story10))
            {
                StoryController.StartStory("Story10");
            }
        });
        
        L3_ClickEvent.SetOnClickEvent(this.transform.Find("doorColider"),() =>
        {
            
            // Both taps check the Story10 flag. While it is unset, the newspaper starts the story
            // and the door plays its two click-to-advance lines; once it is set, neither tap does
            // anything.
            if (FlagModel2.GetFlag(FlagModel2.Key.Story10))
            {
                return;
            }

            EscapeGameManager.StartEvent
            (
                new EventData
                {
                    data = "TextView,この部屋一体、真っ黒コゲだわ。,マリー,odoroki",
                    clickWaitFlag = true
                },
                new EventData
                {
                    data = "TextView,なんて酷い有様なの……。,マリー,naki",
                    clickWaitFlag = true
                }
            );
        });
    }
}
