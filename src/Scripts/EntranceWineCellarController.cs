/*
 * Sets up a dead-end room: the left arrow returns to Entry, and clicking the door only plays two
 * dialogue lines, with no flag read or set and no room change.
 */
using UnityEngine;

public class EntranceWineCellarController : MonoBehaviour {

    #region Public Method

    public void Initialize()
    {
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_left"), delegate
        {
            EscapeGameManager.ChangeRoom("Entry");

        },false);

        L3_ClickEvent.SetOnClickEvent(transform.Find("doorColider"), delegate
        {
            EscapeGameManager.StartEvent(
                new EventData() { data = "TextView,崩れ落ちて入れない……,マリー,tere", clickWaitFlag = true },
                new EventData() { data = "TextView,他の場所から入れないか、探してみよう！,マリー,ikari", clickWaitFlag = true }
                    );

        },false);
    }

    #endregion
}
