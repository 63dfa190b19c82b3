/*
 * Sets up the Entry room. It starts Story1 while its flag is unset. Once FlagModel2's StartFlag is
 * on, it shows the right arrow to EntranceWineCellar and plays Story9 once.
 */
using UnityEngine;

public class EntryController : MonoBehaviour
{

    #region Public Method

    public void Initialize()
    {

        if (!FlagModel.GetFlag(FlagModel.Key.Story1))
        {
            StoryController.StartStory("Story1");
        }

        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), delegate
                {
                    EscapeGameManager.ChangeRoom("Corridor3");
                }, false);

        Debug.Log(FlagModel2.GetFlag(FlagModel2.Key.StartFlag));

        // Story9's flag is set right after the story is started, so it plays only on the first
        // Initialize with StartFlag on.
        if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
        {
            transform.Find("Direction/direction_right").gameObject.SetActive(true);

            if (!FlagModel2.GetFlag(FlagModel2.Key.Story9))
            {
                StoryController.StartStory("Story9");
                FlagModel2.SetFlag(FlagModel2.Key.Story9, true);
            }
        }

        // This handler is bound whatever StartFlag is; this method only ever turns the arrow on,
        // never off.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_right"), delegate
        {
            EscapeGameManager.ChangeRoom("EntranceWineCellar");

        }, false);
    }

    #endregion

}
