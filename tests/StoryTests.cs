/*
 * Exercises the story player and the debug screens. It covers the tap-text event in the game view,
 * Story1 and Story11 line by line, and the debug buttons that jump to stories, the clear screen
 * and the debug room. Expected lines are read from StorySetting.storySetting through LineText
 * rather than written out.
 */
using Xunit;

public class StoryTests : GameTest
{
	/// <summary>
	/// Returns the text before the first comma of one line's data string. line is a zero-based
	/// index into that story's array; an index past the end throws.
	/// </summary>
	static string LineText(string storyID, int line) { return StorySetting.storySetting[storyID][line].data.Split(',')[0]; }

	[Fact]
	public void Job16_TextEventShowsLinesAndHidesAfterTheLast()
	{
		ContinueAtEntry();
		// tuto1 starts a two-line talk in which each line sets its own speaker sprite. Tapping
		// past the last line hides both the text box and the click target.
		Tap(Game + "tuto1");
		Assert.True(Shown(Game + "TapText"));
		Assert.Equal("一体はここはどこだというの", Line());
		Assert.Equal("マリー", Text(Game + "TapText/CharaName"));
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/TapText/Mary/hohoemi", Sprite(Game + "TapText/CharaImage"));

		Tap(Game + "EscapeGameManager/EventClickTarget");
		Assert.Equal("なんてね", Line());
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/TapText/Mary/warai", Sprite(Game + "TapText/CharaImage"));

		Tap(Game + "EscapeGameManager/EventClickTarget");
		Assert.False(Shown(Game + "TapText"));
		Assert.False(Shown(Game + "EscapeGameManager/EventClickTarget"));
	}

	[Fact]
	public void Job20_Story1PlaysLineByLineThenShowsTheTutorials()
	{
		Start();
		Tap("Layout_Title(Clone)/Start1");
		// After half a second the first line is only partly typed: a non-empty prefix shorter than
		// the full text.
		Wait(0.5f);
		string first = LineText("Story1", 0);
		string typed = Text(Story + "TapText/TextDetail");
		Assert.True(typed.Length > 0 && typed.Length < first.Length && first.StartsWith(typed), typed);

		Tap(Story + "ClickTarget");
		Assert.Equal(first, Text(Story + "TapText/TextDetail"));
		Tap(Story + "ClickTarget");
		Assert.NotEqual(first, Text(Story + "TapText/TextDetail"));
		Assert.StartsWith(Text(Story + "TapText/TextDetail"), LineText("Story1", 1));

		NextLines(1);
		Tap(Story + "ClickTarget");
		Assert.Equal(LineText("Story1", 2), Text(Story + "TapText/TextDetail"));
		Assert.Equal("マリー", Text(Story + "TapText/TextSubBase/nameSpace/CharaName"));
		Assert.True(Shown(Story + "TapText/TextSubBase/nameSpace"));
		Wait(0.3f);
		Assert.True(Shown(Story + "MaryFaseBase"));
		Assert.Equal("Scenes/MainScene/Layout/Story/Image/Mary/Tere/Mary_Tere", Sprite(Story + "MaryFaseBase/charaBase"));
		Tap(Story + "ClickTarget");

		// Length - 3 covers the lines after the three already read. Story1 is flagged only after
		// the story object is gone. The two tutorial popups then open in turn, each one when the
		// previous is closed.
		NextLines(StorySetting.storySetting["Story1"].Length - 3);
		Assert.False(FlagModel.GetFlag(FlagModel.Key.Story1));
		Wait(1f);
		Assert.Null(Obj("Story(Clone)"));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.Story1));
		Assert.True(Shown("Popup_TutoRial1(Clone)"));
		Tap("Popup_TutoRial1(Clone)/button_peke");
		Assert.Null(Obj("Popup_TutoRial1(Clone)"));
		Assert.True(Shown("Popup_TutoRial2(Clone)"));
		Tap("Popup_TutoRial2(Clone)/button_peke");
		Assert.Null(Obj("Popup_TutoRial2(Clone)"));
	}

	[Fact]
	public void Job20_Story11SetsEachLineAndEndsOnTheTrueClear()
	{
		ContinueAtEntry();
		// Debug followed by Button5 opens Story11, and the BGM stops at its first line.
		Tap(Game + "Debug");
		Assert.True(Bgm().isPlaying);
		Tap("DebugRoom(Clone)/Button5");
		Wait(0.4f);
		Tap(Story + "ClickTarget");
		Assert.Equal(LineText("Story11", 0), Text(Story + "TapText/TextDetail"));
		Assert.False(Bgm().isPlaying);

		Tap(Story + "ClickTarget");
		NextLines(4);
		Tap(Story + "ClickTarget");
		// On this line the name plate hides and the background turns black. The next line starts a
		// new BGM track.
		Assert.False(Shown(Story + "TapText/TextSubBase/nameSpace"));
		Assert.Equal("Scenes/MainScene/Layout/Story/Image/BG/BlackBG", Sprite(Story + "BG"));
		Tap(Story + "ClickTarget");
		Assert.Equal("Global/Sound/tenshinoyume", Bgm().clip.name);
		Assert.True(Bgm().isPlaying);

		NextLines(5);
		Tap(Story + "ClickTarget");
		Wait(0.5f);
		Assert.True(Shown(Story + "Oudo"));
		Assert.Equal("おばあさま", Text(Story + "TapText/TextSubBase/nameSpace/CharaName"));
		Assert.True(Shown(Story + "MobFaseBase"));
		Assert.False(Shown(Story + "MaryFaseBase"));
		Assert.Equal("Scenes/MainScene/Layout/Story/Image/Mob/Obaasan", Sprite(Story + "MobFaseBase/charaBase"));

		Tap(Story + "ClickTarget");
		NextLines(4);
		Tap(Story + "ClickTarget");
		Assert.False(Shown(Story + "TapText"));
		Assert.True(Shown(Story + "TapText2"));
		Assert.Equal(LineText("Story11", 16), Text(Story + "TapText2/TextDetail"));
		Assert.True(Shown(Story + "EventCG"));
		Assert.Equal("Scenes/MainScene/Layout/Story/Image/BG/Sutiru4", Sprite(Story + "EventCG"));

		Tap(Story + "ClickTarget");
		NextLines(8);
		// After the last lines are skipped, the clear layout is not shown yet.
		Assert.Null(Obj("Layout_Clear(Clone)"));
		// 白くなっていく間のタップは、フェードをやり直さない（次のフレームで戻る前に見るので Tap は使わない）
		Wait(1);
		Assert.True(UnityEngine.UnityHost.Tap(Obj(Story + "ClickTarget")));
		Assert.True(Alpha(Story + "BGWhite") > 0.4f);
		// The extra 2.1 seconds let the fade finish. The story then closes onto the true clear
		// view, not the normal one.
		Wait(2.1f);
		Assert.Null(Obj("Story(Clone)"));
		Assert.True(Shown("Layout_Clear(Clone)/True"));
		Assert.False(Shown("Layout_Clear(Clone)/Nomal"));
	}

	[Fact]
	public void Job21_GameScreenDebugButtons()
	{
		ContinueAtEntry();
		// tetu gives Tetsunobou1 with its popup, and tuto2 opens the second tutorial.
		// ToStoryButton plays the test story, which closes half a second after its last line.
		Tap(Game + "tetu");
		Assert.Equal("Tetsunobou1", ItemModel.GetItemBag()[0]);
		Assert.True(Shown("Popup_ItemGet(Clone)"));
		Tap(Game + "tuto2");
		Assert.True(Shown("Popup_TutoRial2(Clone)"));
		Tap(Game + "ToStoryButton");
		Assert.True(Shown("Story(Clone)"));
		Assert.Equal("test", StoryController.thisStoryID);
		Wait(0.4f);
		Tap(Story + "ClickTarget");
		Assert.Equal(LineText("test", 0), Text(Story + "TapText/TextDetail"));
		Tap(Story + "ClickTarget");
		Wait(0.5f);
		Assert.Null(Obj("Story(Clone)"));

		// ToClearButton leaves only the clear layout under root. After returning to the title and
		// continuing, Debug leaves only the debug room.
		Tap(Game + "ToClearButton");
		Assert.Equal(new[] { "Layout_Clear(Clone)" }, Children(root));
		Tap("Layout_Clear(Clone)/True/ToTitleButton");
		TapContinue();
		Tap(Game + "Debug");
		Assert.Equal(new[] { "DebugRoom(Clone)" }, Children(root));
	}

	[Fact]
	public void Job21_DebugRoomButtonsPlayEachStoryAndButton2GoesToTheGame()
	{
		ContinueAtEntry();
		// stories[i] is the story that Button(i+1) plays. Index 1 is null because Button2 returns
		// to the game instead; each round uses it to get back to Layout_Game.
		string[] stories = { "Story8", null, "Story9", "Story10", "Story11", "Story7", "Story6", "Story5", "Story4", "Story3", "Story2", "Story1" };
		for (int i = 0; i < stories.Length; i++)
		{
			if (stories[i] == null) continue;
			Tap(Game + "Debug");
			Tap("DebugRoom(Clone)/Button" + (i + 1));
			Wait(0.4f);
			Tap(Story + "ClickTarget");
			Assert.Equal(stories[i], StoryController.thisStoryID);
			Assert.Equal(LineText(stories[i], 0), Text(Story + "TapText/TextDetail"));
			Tap("DebugRoom(Clone)/Button2");
			Assert.Equal(new[] { "Layout_Game(Clone)" }, Children(root));
		}
	}
}
