/*
 * Debug screen that maps buttons to story IDs in reverse order: Button1 starts Story8, Button3 to
 * Button5 start Story9 to Story11, and Button6 to Button12 start Story7 down to Story1. Button2
 * goes back to Layout_Game.
 */
using System.Collections;
using UnityEngine;

public class DebugRoomController : L3_LayoutController
{
	public override IEnumerator OnActiveLayout()
	{
		L3_ClickEvent.SetOnClickEvent(Find("Button1"), delegate
		{
            StoryController.StartStory("Story8");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button3"), delegate
		{
            StoryController.StartStory("Story9");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button4"), delegate
		{
            StoryController.StartStory("Story10");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button5"), delegate
		{
            StoryController.StartStory("Story11");
        }, true);
        // From here down, a higher button number starts a lower story number.
        L3_ClickEvent.SetOnClickEvent(Find("Button6"), delegate
		{
            StoryController.StartStory("Story7");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button7"), delegate
		{
            StoryController.StartStory("Story6");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button8"), delegate
		{
            StoryController.StartStory("Story5");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button9"), delegate
		{
            StoryController.StartStory("Story4");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button10"), delegate
		{
            StoryController.StartStory("Story3");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button11"), delegate
		{
            StoryController.StartStory("Story2");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button12"), delegate
		{
            StoryController.StartStory("Story1");
		}, true);
		L3_ClickEvent.SetOnClickEvent(Find("Button2"), delegate
		{
			ChangeLayout("Layout_Game");
		}, true);
		yield return null;
	}
}
