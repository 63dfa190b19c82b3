/*
 * Checks the clear screen and the pop-ups through the shared test helpers. The clear layout is
 * reached in two ways: by the game's clear button, which shows the "True" group, or by reading
 * Story8 to its end from the debug room, which shows the "Nomal" group. The tests then check when
 * the buttons slide in and fade, where the review links lead, and how the screen goes back to the
 * title. The pop-up tests close each pop-up, by its out animation or by a button, and then view it
 * again, so a closed pop-up must be able to come back.
 */
using System;
using UnityEngine;
using Xunit;

public class ClearAndPopupTests : GameTest
{
	const string Clear = "Layout_Clear(Clone)/";
	/// <summary>
	/// Both groups' buttons are listed, and every button is checked for position and alpha,
	/// including those in the group that is not shown.
	/// </summary>
	static readonly string[] Buttons = { "True/ToTitleButton", "True/ToReviewButton", "Nomal/ToTopButton", "Nomal/ToTansakuButton", "Nomal/ToReviewButton" };

	float ButtonY(string button) { return Obj(Clear + button).transform.localPosition.y; }

	[Fact]
	public void Job28_ClearScreenButtonsComeInAfterFourSeconds()
	{
		ContinueAtEntry();
		Tap(Game + "ToClearButton");
		Assert.True(Shown(Clear + "True"));
		Assert.False(Shown(Clear + "Nomal"));
		// The expected timing: the buttons are at y -800 at once and still at 3.8 s, and at -415
		// by 4.1 s. At 4.1 s ToTitleButton's alpha is still under 0.5, so the slide ends before
		// the fade does. By 5.1 s every alpha is 1 and WhiteBG is fully transparent.
		Assert.All(Buttons, b => Assert.Equal(-800f, ButtonY(b)));
		Wait(3.8f);
		Assert.All(Buttons, b => Assert.Equal(-800f, ButtonY(b)));
		Wait(0.3f);
		Assert.All(Buttons, b => Assert.Equal(-415f, ButtonY(b)));
		Assert.True(Alpha(Clear + "True/ToTitleButton") < 0.5f);
		Wait(1f);
		Assert.All(Buttons, b => Assert.Equal(1f, Alpha(Clear + b)));
		Assert.Equal(0f, Alpha(Clear + "WhiteBG"));

		// The review button is expected to open the Play store page built from
		// Application.identifier.
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Tapped(Clear + "True/ToReviewButton"));
		Tap(Clear + "True/ToTitleButton");
		// Only the title layout should remain under root, so the clear layout is replaced rather
		// than covered.
		Assert.Equal(new[] { "Layout_Title(Clone)" }, Children(root));
	}

	[Fact]
	public void Job28_Story8EndsOnTheNormalClear()
	{
		ContinueAtEntry();
		Tap(Game + "Debug");
		Tap("DebugRoom(Clone)/Button1");
		Wait(0.4f);
		// One line is advanced for each entry of Story8. The 0.4 s before and the 2.1 s after are
		// the waits by which the story is expected to have started and then to be gone.
		NextLines(StorySetting.storySetting["Story8"].Length);
		Wait(2.1f);
		Assert.Null(Obj("Story(Clone)"));
		Assert.True(Shown(Clear + "Nomal"));
		Assert.False(Shown(Clear + "True"));
		// The wait is longer than the roughly four-second slide-in measured in the first test, so
		// the buttons are tapped only after it.
		Wait(5f);
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Tapped(Clear + "Nomal/ToReviewButton"));
		Tap(Clear + "Nomal/ToTopButton");
		Assert.True(Shown("Layout_Title(Clone)"));
		Assert.Null(Obj("Layout_Clear(Clone)"));
	}

	[Fact]
	public void Job29_AnimatedPopupsShowActCloseAndViewAgain()
	{
		Start();
		Popup_Maintenance.View("ただいまメンテナンス中です");
		Assert.Equal("ただいまメンテナンス中です", Obj("Popup_Maintenance(Clone)/Text").GetComponent<TextMesh>().text);
		Popup_Maintenance.Hide();
		// Hide plays Popup_out first. The test then expects the pop-up to be still shown at 0.3 s
		// and destroyed by 0.5 s.
		Assert.Equal("Popup_out", Obj("Popup_Maintenance(Clone)").GetComponent<Animator>().playingState);
		Wait(0.3f);
		Assert.True(Shown("Popup_Maintenance(Clone)"));
		Wait(0.2f);
		Assert.Null(Obj("Popup_Maintenance(Clone)"));
		// Viewing after the destroy must build the pop-up again and show the new message.
		Popup_Maintenance.View("再開は12時です");
		Assert.Equal("再開は12時です", Obj("Popup_Maintenance(Clone)/Text").GetComponent<TextMesh>().text);
		Tap("Popup_Maintenance(Clone)/buttun_backtitle");
		Assert.Null(Obj("Popup_Maintenance(Clone)"));
		Assert.True(Shown("Layout_Title(Clone)"));

		Popup_NeedUpdate.View();
		// The Android image is expected and the iOS one is hidden, so this run takes the Android
		// platform path.
		Assert.True(Shown("Popup_NeedUpdate(Clone)/PopupNeedUpdateImage2Android"));
		Assert.False(Shown("Popup_NeedUpdate(Clone)/PopupNeedUpdateImage2iOS"));
		Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Tapped("Popup_NeedUpdate(Clone)/PopupButtonOK"));
		Popup_NeedUpdate.Hide();
		Assert.Equal("Popup_out", Obj("Popup_NeedUpdate(Clone)").GetComponent<Animator>().playingState);
		Wait(0.5f);
		Assert.Null(Obj("Popup_NeedUpdate(Clone)"));
		Popup_NeedUpdate.View();
		Assert.True(Shown("Popup_NeedUpdate(Clone)"));
	}

	[Fact]
	public void Job29_PopupsCloseByEachButtonAndViewAgain()
	{
		Start();
		// Each case names the pop-up, how to view it, which button closes it, and the pop-up that
		// should follow (null for none).
		var cases = new (string popup, Action view, string button, string next)[]
		{
			("Popup_NotEnablePopup", Popup_NotEnablePopup.View, "button_peke", null),
			("Popup_NotNetConnect", Popup_NotNetConnect.View, "button_peke", null),
			("Popup_PleaseLeview", Popup_PleaseLeview.View, "button_peke", null),
			("Popup_GetHintCoin", Popup_GetHintCoin.View, "button_peke", null),
			("Popup_GetHintCoin", Popup_GetHintCoin.View, "AllApen", "Popup_KakinAllOpen"),
			("Popup_TutoRial1", Popup_TutoRial1.View, "button_peke", "Popup_TutoRial2"),
			("Popup_TutoRial2", Popup_TutoRial2.View, "button_peke", null),
		};
		foreach (var c in cases)
		{
			c.view();
			Assert.True(Shown(c.popup + "(Clone)"), c.popup);
			Tap(c.popup + "(Clone)/" + c.button);
			Assert.Null(Obj(c.popup + "(Clone)"));
			if (c.next != null) Assert.True(Shown(c.next + "(Clone)"), c.next);
		}

		Layout_Loading.View();
		Assert.True(Shown("Layout_Loading(Clone)"));
		// Unlike the animated pop-ups, Layout_Loading is expected to be gone right after Hide,
		// with no wait.
		Layout_Loading.Hide();
		Assert.Null(Obj("Layout_Loading(Clone)"));
		Layout_Loading.View();
		Assert.True(Shown("Layout_Loading(Clone)"));
	}
}
