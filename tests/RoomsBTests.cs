/*
 * Plays the puzzle rooms from Corridor2's closet to the Loft and checks bag slots, flags, sprites
 * and the current room after each step. Each test takes its room path prefix from Continue, which
 * is given the room name and the items to hold. Bag slot numbers in Use follow the order of those
 * item names; for example, in Corridor3, baru is slot 0 and key3 is slot 1. Talk is called after
 * each step that shows a line, before the next tap. AssertRoom checks both the shown room and the
 * saved room name.
 */
using UnityEngine;
using Xunit;

public class RoomsBTests : GameTest
{
	/// <summary>
	/// Waits half a second for the room change, then requires both the Rooms clone and the saved
	/// room name. A room shown but not recorded, or the reverse, fails.
	/// </summary>
	void AssertRoom(string room)
	{
		Wait(0.5f);
		Assert.NotNull(Obj(Rooms + room + "(Clone)"));
		Assert.Equal(room, UserData.GetRoomName());
	}

	[Fact]
	public void Job18_Corridor2ClosetPadlock1725OpensTheDoorToTheLadder()
	{
		string r = Continue("Corridor2_Closet", "TetsunoTsumami");
		string n = r + "Extention/ExtentionNankin/";
		Tap(r + "Door/CloseDoor/nannkinn");
		// Using the knob from slot 0 on the padlock sets UseTetsunoTsumamiFlow, empties the slot
		// and swaps the close-up sprite to Nankin2.
		Use(0, n + "tsumami");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow));
		Assert.Equal("", UserData.GetItemBagItem(0));
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/Corridor2_Closet/Image/Nankin2", Sprite(r + "Extention/ExtentionNankin"));
		Talk();
		// Each dial is expected to start at 0 and go up by one per tap. So 1, 7, 2 and 4 taps dial
		// 1724, and the fourth dial reads 4.
		Taps(n + "NumberButtonColider/1", 1); Taps(n + "NumberButtonColider/2", 7); Taps(n + "NumberButtonColider/3", 2); Taps(n + "NumberButtonColider/4", 4);
		Assert.Equal("4", Text(n + "Number/4"));
		Tap(n + "tsumami/tsumami_tate");
		Assert.Equal("んぅ、この数じゃないみたい……。", Line());
		Assert.False(FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow));
		// A wrong code resets all four dials to 0 and leaves SolutionNankinnFlow unset, which is
		// why 1725 is dialled again from scratch.
		Assert.Equal("0000", Text(n + "Number/1") + Text(n + "Number/2") + Text(n + "Number/3") + Text(n + "Number/4"));
		Talk();
		Taps(n + "NumberButtonColider/1", 1); Taps(n + "NumberButtonColider/2", 7); Taps(n + "NumberButtonColider/3", 2); Taps(n + "NumberButtonColider/4", 5);
		Tap(n + "tsumami/tsumami_tate");
		// The short wait lets the unlock finish before the flag and the hidden padlock are
		// checked.
		Wait(0.3f);
		Assert.True(FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow));
		Assert.False(Shown(r + "Door/CloseDoor/nannkinn"));
		Assert.Equal("やったぁ！南京錠が外れた！", Line());
		Talk();
		Tap(n + "peke");
		// Tapping the closed door hides it. The ladder behind it then goes into slot 0, which the
		// knob left empty.
		Tap(r + "Door/CloseDoor");
		Assert.False(Shown(r + "Door/CloseDoor"));
		Tap(r + "Door/OpenDoor/Hashigo");
		Assert.Equal("Hashigo", UserData.GetItemBagItem(0));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetHashigoFlow));
		Assert.False(Shown(r + "Door/OpenDoor/Hashigo"));
	}

	[Fact]
	public void Job18_Corridor3IronRodBaruOnTheWallBlueBallAndKey3ToTheLoft()
	{
		string r = Continue("Corridor3", "baru", "key3");
		Tap(r + "Cabinet");
		Tap(r + "Extention/ExtentionCabinet/ironRod");
		// The iron rod lands in slot 2 because baru and key3 already fill slots 0 and 1.
		Assert.Equal("Tetsunobou1", UserData.GetItemBagItem(2));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetIronRodAtFlow));
		Assert.False(Shown(r + "Cabinet/ironRod"));
		Talk();
		Tap(r + "Extention/ExtentionCabinet/peke");
		Tap(r + "wholeCol");
		// Using baru from slot 0 removes the wall in the hole close-up. The blue ball behind it
		// then takes slot 0, which the bar left empty.
		Use(0, r + "Extention/ExtentionWhole/EXWholeOpen/wall");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseBaruFlow));
		Assert.False(Shown(r + "Extention/ExtentionWhole/EXWholeOpen/wall"));
		Talk();
		Tap(r + "Extention/ExtentionWhole/EXWholeOpen/blueBallEX");
		Assert.Equal("blueBall", UserData.GetItemBagItem(0));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetBlueBallFlow));
		Assert.False(Shown(r + "whole/blueBall"));
		Talk();
		// Taking the hint paper closes the hole close-up (checked after 0.2 s) and opens the hint
		// close-up, which is closed next.
		Tap(r + "Extention/ExtentionWhole/EXWholeOpen/HintPaper");
		Wait(0.2f);
		Assert.False(Shown(r + "Extention/ExtentionWhole"));
		Talk();
		Tap(r + "Extention/ExtentionHint/peke");
		Tap(r + "doorCol");
		Tap(r + "Extention/ExtentionLastDoor/lastColider");
		Assert.Equal("んぅ、鍵がかかってて開かない……。", Line());
		Talk();
		// key3 from slot 1 unlocks the last door, and the next tap on it enters the Loft.
		Use(1, r + "Extention/ExtentionLastDoor/lastColider");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseKey3Flow));
		Assert.Equal("", UserData.GetItemBagItem(1));
		Talk();
		Tap(r + "Extention/ExtentionLastDoor/lastColider");
		AssertRoom("Loft");
		// In the Loft the back arrow is hidden. After two seconds a story is open, FlowClear is
		// set, and the saved room is Corridor3 rather than Loft.
		Assert.False(Shown(Rooms + "Loft(Clone)/Direction/direction_back"));
		Wait(2);
		Assert.NotNull(Obj("Story(Clone)"));
		Assert.True(FlagModel3.GetFlag(FlagModel3.Key.FlowClear));
		Assert.Equal("Corridor3", UserData.GetRoomName());
	}

	[Fact]
	public void Job18_Corridor4RoundWoodScissorsOnTheStudyStringAndFallingPicture()
	{
		string r = Continue("Corridor4", "Hasami");
		// The round wood goes to slot 1 because Hasami already holds slot 0.
		Tap(r + "doorknob");
		Assert.Equal("Maruiki", UserData.GetItemBagItem(1));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetRoundWoodFlow));
		Assert.False(Shown(r + "doorknob"));
		Talk();
		// After a one-second wait the picture has fallen: FallWallPicture is set and its alpha is
		// 0.
		Tap(r + "WallPicture1");
		Wait(1);
		Assert.True(FlagModel.GetFlag(FlagModel.Key.FallWallPicture));
		Assert.Equal(0f, Alpha(r + "WallPicture1"));
		Assert.Equal("わわっ！", Line());
		Talk();
		Tap(r + "syosaiDoorColider");
		Tap(r + "Extention/ExtentionSyosaiDoor/Nawa");
		Assert.Equal("結び目が固くて、ほどけそうにないや……。", Line());
		Talk();
		// The scissors cut the rope on the study door, but Hasami stays in slot 0 afterwards,
		// unlike the keys and bars used in other rooms.
		Use(0, r + "Extention/ExtentionSyosaiDoor/Nawa");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseHasamiFlow));
		Assert.False(Shown(r + "Extention/ExtentionSyosaiDoor/Nawa"));
		Assert.Equal("Hasami", UserData.GetItemBagItem(0));
		Talk();
		Tap(r + "Extention/ExtentionSyosaiDoor");
		AssertRoom("Study");
	}

	[Fact]
	public void Job18_Corridor5Key2OpensTheHostRoom()
	{
		string r = Continue("Corridor5", "key2");
		Tap(r + "doorColider");
		Tap(r + "Extention/ExtentionForImaDoor/extentionDoorColider");
		Assert.Equal("鍵がかかっていて開かない……。", Line());
		Talk();
		// key2 sets OpenForSyuinDoorFlow and empties slot 0. After the close-up is closed, the
		// main door collider leads into HostRoom.
		Use(0, r + "Extention/ExtentionForImaDoor/extentionDoorColider");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.OpenForSyuinDoorFlow));
		Assert.Equal("", UserData.GetItemBagItem(0));
		Talk();
		Tap(r + "Extention/ExtentionForImaDoor/peke");
		Tap(r + "doorColider");
		AssertRoom("HostRoom");
		Assert.Equal("主人の部屋", Text(Game + "Header/NowPoint/TextMeshPro"));
	}

	[Fact]
	public void Job18_Corridor5ReveaseBaruPickedUp()
	{
		string r = Continue("Corridor5_Revease");
		Tap(r + "baru");
		Assert.Equal("baru", UserData.GetItemBagItem(0));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetBaru));
		Assert.False(Shown(r + "baru"));
		Assert.Equal("床にバールが落ちてる！", Line());
		// The speaker image is checked along with the pickup line.
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/TapText/Mary/odoroki", Sprite(Game + "TapText/CharaImage"));
		Talk();
		Tap(r + "Direction/direction_left");
		AssertRoom("Corridor4");
	}

	[Fact]
	public void Job18_LoftSecondPlaythroughRopeAndTheChartToTheTrueEnd()
	{
		// StartFlag, ShinbunshiFrow and Story8 are set before entering the Loft. Entering opens a
		// line whose speaker image has no sprite.
		FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
		FlagModel2.SetFlag(FlagModel2.Key.ShinbunshiFrow, true);
		FlagModel.SetFlag(FlagModel.Key.Story8, true);
		string r = Continue("Loft");
		Assert.Equal("マリー…幸せに…", Line());
		Assert.Null(Obj(Game + "TapText/CharaImage").GetComponent<SpriteRenderer>().sprite);
		Talk();
		Tap(r + "Nawa");
		Assert.Equal("rope", UserData.GetItemBagItem(0));
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.GetRope));
		Assert.False(Shown(r + "Nawa"));
		Talk();
		// Tapping the chart starts a story, sets Layout_Clear.trueFlag, unlocks gallery image 4
		// and sets the saved room to Corridor3.
		Tap(r + "karuteFlow");
		Assert.NotNull(Obj("Story(Clone)"));
		Assert.True(Layout_Clear.trueFlag);
		Assert.True(UserData.IsEnableGalleryImage(4));
		Assert.Equal("Corridor3", UserData.GetRoomName());
	}
}
