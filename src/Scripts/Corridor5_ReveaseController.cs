/*
 * Sets up a room with arrows to Corridor4 and HostRoom and one collectable object, whose collected
 * state is kept in the GetBaru flag.
 */
using UnityEngine;

public class Corridor5_ReveaseController : MonoBehaviour {

    #region Public Method

    public void Initialize()
    {
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_left"), delegate
         {
             EscapeGameManager.ChangeRoom("Corridor4");
         },false);

        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), delegate
        {
            EscapeGameManager.ChangeRoom("HostRoom");
        },false);

        // Hides the object on re-entry once it has been collected, before its click handler is
        // bound.
        if (FlagModel.GetFlag(FlagModel.Key.GetBaru))
        {
            transform.Find("baru").gameObject.SetActive(false);
        }
        L3_ClickEvent.SetOnClickEvent(transform.Find("baru"), delegate
        {
            // When ItemModel.IsEnableGet() is false, only the popup shows; the object and the flag
            // stay unchanged, so it can still be collected later.
            if (ItemModel.IsEnableGet() == false)
            {
                Popup_EnableGetPopup.View();
                return;
            }

            EscapeGameManager.StartEvent
            (
              new EventData() { data = "GetItem,baru", clickWaitFlag = true }
            );

            // Deactivating the object and setting GetBaru keep it gone now and on every later
            // Initialize.
            transform.Find("baru").gameObject.SetActive(false);
            FlagModel.SetFlag(FlagModel.Key.GetBaru, true);

            EscapeGameManager.StartEvent(
            new EventData() { data = "TextView,床にバールが落ちてる！,マリー,odoroki", clickWaitFlag = true },
            new EventData() { data = "TextView,こんな物騒な物がまだ転がっていたとは……。,レオーネ,ikari", clickWaitFlag = true },
            new EventData() { data = "TextView,お嬢さんが持つ必要はございません。これは私が持ちましょう。,レオーネ,hohoemi", clickWaitFlag = true }
                );
        },false);

    }

    #endregion
}
