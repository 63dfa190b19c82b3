/*
 * Drives the game scene with taps and checks room changes, talk lines, item use and saved flags
 * for Entry, EntranceWineCellar, Corridor1, WineCellar and Corridor2. Each test either seeds flags
 * on FlagModel, FlagModel2 or FlagModel3 and then calls Start or Continue, or calls Continue with
 * a room name and the items to hold. Three local helpers handle moving between rooms (Go), playing
 * a story to its end (PlayStory) and reading a whole conversation (ReadText). Tests chain these
 * helpers to walk one puzzle from locked to solved and then check which room the saved data names.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomsATests : GameTest
{
	/// <summary>
	/// Taps a navigation target and then waits one second, so the room change has time to finish
	/// before the next assertion reads the room.
	/// </summary>
	void Go(string path)
	{
		Tap(path);
		Wait(1);
	}

	// 物語を最後の行まで読み進め、途中で seen が出ていたかを返す
	bool PlayStory(string seen = null)
	{
		// The loop ends when Story(Clone) is gone or after 200 rounds of half a second, about 100
		// seconds in all. The assertion after it fails the test if the story is still open at that
		// point.
		bool wasSeen = false;
		for (int i = 0; i < 200 && Obj("Story(Clone)") != null; i++)
		{
			Wait(0.5f);
			// seen is checked on every round, so a view shown only briefly partway through the
			// story still counts. When seen is null the result stays false.
			wasSeen |= seen != null && Shown(seen);
			// Taps only in rounds where the click target is shown; other rounds just wait. It taps
			// the object directly through UnityHost.Tap.
			if (Shown(Story + "ClickTarget")) UnityHost.Tap(Obj(Story + "ClickTarget"));
		}
		Assert.Null(Obj("Story(Clone)"));
		return wasSeen;
	}

	// 会話を最後の行まで送り、出ていた台詞を返す
	string[] ReadText()
	{
		var lines = new List<string>();
		// Reads the detail text before each tap on the event click target, so each line is
		// captured before the next one replaces it. If TapText is not shown at the start, the
		// result is an empty array.
		while (Shown(Game + "TapText"))
		{
			lines.Add(Text(Game + "TapText/TextDetail"));
			Tap(Game + "EscapeGameManager/EventClickTarget");
		}
		return lines.ToArray();
	}

	/// <summary>
	/// A first run from Start1 loads Entry with Story1 and leaves Story9 unset. After FlowClear is
	/// set and the game restarts, Start2 plays Story9, and the right arrow then leads from Entry to
	/// EntranceWineCellar.
	/// </summary>
	[Fact]
	public void Job18_Entry_NewGamePlaysStory1_SecondPlaythroughStory9AndWayToCellar()
	{
		Start();
		Go("Layout_Title(Clone)/Start1");
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
		Assert.Equal("Story1", StoryController.thisStoryID);
		Assert.False(FlagModel2.GetFlag(FlagModel2.Key.Story9));

		// FlowClear is set before Restart because the title shows Start2 only when it is set (see
		// TitleTests).
		FlagModel3.SetFlag(FlagModel3.Key.FlowClear, true);
		Restart();
		Go("Layout_Title(Clone)/Start2");
		Assert.Equal("Story9", StoryController.thisStoryID);
		// Start2 sets both StartFlag and Story9.
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.StartFlag) && FlagModel2.GetFlag(FlagModel2.Key.Story9));
		PlayStory();
		Assert.True(Shown(Rooms + "Entry(Clone)/Direction/direction_right"));
		Go(Rooms + "Entry(Clone)/Direction/direction_right");
		Assert.Null(Obj(Rooms + "Entry(Clone)"));
		Assert.NotNull(Obj(Rooms + "EntranceWineCellar(Clone)"));
		Assert.Equal("EntranceWineCellar", UserData.GetRoomName());
	}

	/// <summary>
	/// With Story1, StartFlag and Story9 set, the cellar door only talks. Going left returns to
	/// Entry and opens no story.
	/// </summary>
	[Fact]
	public void Job18_EntranceWineCellar_DoorFallenInTalks_LeftBackToEntryWithoutStory()
	{
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
		FlagModel2.SetFlag(FlagModel2.Key.Story9, true);
		Continue("EntranceWineCellar");
		Assert.Equal("玄関", Text(Game + "Header/NowPoint/TextMeshPro"));
		Tap(Rooms + "EntranceWineCellar(Clone)/doorColider");
		Assert.Equal(new[] { "崩れ落ちて入れない……", "他の場所から入れないか、探してみよう！" }, ReadText());
		// After the last line the click target is hidden again, so no talk is left pending.
		Assert.False(Shown(Game + "EscapeGameManager/EventClickTarget"));
		Go(Rooms + "EntranceWineCellar(Clone)/Direction/direction_left");
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
		Assert.Null(Obj("Story(Clone)"));
		Assert.Equal("Entry", UserData.GetRoomName());
	}

	[Fact]
	public void Job18_Corridor1_HashigoOverTheHole_OpensWayToFujinRoom()
	{
		string room = Rooms + "Corridor1(Clone)/Omote/";
		Continue("Corridor1", "Hashigo");
		Assert.Equal("廊下1", Text(Game + "Header/NowPoint/TextMeshPro"));
		// ropeFlow stays hidden here because this run holds only Hashigo.
		Assert.False(Shown(room + "ropeFlow"));
		Tap(room + "HshigoColider");
		Assert.Equal(new[] { "わわっ、深い穴！", "これではあちらに行けませんね。" }, ReadText());
		Tap(room + "FujinColider");
		Assert.Equal(new[] { "あっちには何があるんだろう？" }, ReadText());
		Tap(room + "KaigaColider");
		// Before the ladder is placed, the painting gives no text at all.
		Assert.False(Shown(Game + "TapText"));

		// Use(0, ...) applies the item in bag slot 0, here Hashigo, to the hole. This empties the
		// slot and its icon, sets UseHashigoFlow and starts Story3.
		Use(0, room + "HshigoColider");
		Assert.True(Shown(room + "Hashigo"));
		Assert.Equal(string.Empty, UserData.GetItemBagItem(0));
		Assert.False(Shown(Game + "ItemBag/Item/item0"));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow));
		Assert.Equal("Story3", StoryController.thisStoryID);
		PlayStory();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.Story3));
		// After Story3 the painting has a line, and the Fujin collider now leads to FujinRoom
		// instead of talking.
		Tap(room + "KaigaColider");
		Assert.Equal("綺麗な絵画♪", ReadText()[0]);
		Go(room + "FujinColider");
		Assert.NotNull(Obj(Rooms + "FujinRoom(Clone)"));
		Assert.Equal("FujinRoom", UserData.GetRoomName());
	}

	[Fact]
	public void Job18_WineCellar_RopeDownFromCorridor1_NewspaperStory10()
	{
		string c1 = Rooms + "Corridor1(Clone)/Omote/", cellar = Rooms + "WineCellar(Clone)/";
		// With UseHashigoFlow and StartFlag set, tapping the hole gives the cellar line and sets
		// TapText1 instead of the deep-hole lines.
		FlagModel.SetFlag(FlagModel.Key.UseHashigoFlow, true);
		FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
		Continue("Corridor1", "rope");
		Tap(c1 + "HshigoColider");
		Assert.Equal("この下…ワインセラーのようね", ReadText()[0]);
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.TapText1));
		Use(0, c1 + "HshigoColider");
		Assert.True(Shown(c1 + "ropeFlow"));
		Assert.Equal(string.Empty, UserData.GetItemBagItem(0));
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.UseRopeFlow));
		// Using the rope shows ropeFlow and is followed by a three-line conversation, which
		// ReadText clears before the hole is used to climb down.
		Assert.Equal(3, ReadText().Length);
		Go(c1 + "HshigoColider");
		Assert.Equal("ワインセラー", Text(Game + "Header/NowPoint/TextMeshPro"));
		Assert.Equal("WineCellar", UserData.GetRoomName());

		Tap(cellar + "doorColider");
		Assert.Equal(new[] { "この部屋一体、真っ黒コゲだわ。", "なんて酷い有様なの……。" }, ReadText());
		Tap(cellar + "Shinbunshi");
		Assert.Equal("Story10", StoryController.thisStoryID);
		// PlayStory is given the WineCellarFire view, so it returns true only if that view
		// appeared at some point during Story10.
		Assert.True(PlayStory(Story + "WineCellarFire(Clone)"));
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.Story10) && FlagModel2.GetFlag(FlagModel2.Key.ShinbunshiFrow));
		// Tapping the newspaper and the door again after Story10 opens neither a story nor talk.
		Tap(cellar + "Shinbunshi");
		Tap(cellar + "doorColider");
		Assert.Null(Obj("Story(Clone)"));
		Assert.False(Shown(Game + "TapText"));
		Go(cellar + "Direction/direction_back");
		// After going back from the cellar, the rope is still shown in Corridor1.
		Assert.True(Shown(c1 + "ropeFlow"));
	}

	/// <summary>
	/// With Story4 set, the back arrow goes to FujinRoom and FujinRoom's back arrow returns to
	/// Corridor1_Reverse. The right arrow then leads to Corridor2.
	/// </summary>
	[Fact]
	public void Job18_Corridor1_Reverse_BackToFujinRoom_RightToCorridor2()
	{
		FlagModel.SetFlag(FlagModel.Key.Story4, true);
		Continue("Corridor1_Reverse");
		Assert.Equal("廊下1", Text(Game + "Header/NowPoint/TextMeshPro"));
		Go(Rooms + "Corridor1_Reverse(Clone)/Direction/direction_back");
		Assert.Equal("FujinRoom", UserData.GetRoomName());
		Go(Rooms + "FujinRoom(Clone)/Direction/direction_back");
		Assert.Equal("Corridor1_Reverse", UserData.GetRoomName());
		Go(Rooms + "Corridor1_Reverse(Clone)/Direction/direction_right");
		Assert.NotNull(Obj(Rooms + "Corridor2(Clone)"));
		Assert.Equal("Corridor2", UserData.GetRoomName());
	}

	[Fact]
	public void Job18_Corridor2_Kagi1OpensTheLivingDoor()
	{
		string room = Rooms + "Corridor2(Clone)/", ext = room + "Extention/ExtentionForImaDoor";
		Continue("Corridor2", "Kagi1");
		// The door close-up is closed first and given half a second to hide, so the next step can
		// show that tapping the door opens it again.
		Tap(room + "Extention/ExtentionForImaDoor/peke");
		Wait(0.5f);
		Assert.False(Shown(ext));
		Tap(room + "doorColider");
		Assert.True(Shown(ext));
		Tap(ext + "/doorColiderForIma");
		Assert.Equal(new[] { "んぅ、鍵がかかってて開かない……。" }, ReadText());

		// Kagi1 from slot 0 unlocks the door and empties the slot. The same collider then leads
		// into Living.
		Use(0, ext + "/doorColiderForIma");
		Assert.Equal(string.Empty, UserData.GetItemBagItem(0));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseKagi1Flow));
		Assert.Equal("開いた！\n鍵が開いたよ、レオーネ！", ReadText()[0]);
		Go(ext + "/doorColiderForIma");
		Assert.NotNull(Obj(Rooms + "Living(Clone)"));
		Assert.Equal("Living", UserData.GetRoomName());
	}
}
