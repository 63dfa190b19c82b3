/*
 * Walks the puzzles in ChildRoom, Study, Living, FujinRoom and HostRoom, checking flags, bag
 * contents and shown objects after each solve. Talk is overridden so that each call also closes an
 * item-get popup if one is up. This lets a pickup be followed by a single Talk call. Bag checks go
 * through ItemModel.GetItemBag, using Contains for pickups and Take or an index where the slot
 * order matters. One test restarts the game between solving a puzzle and taking its reward, to
 * check the solved state after continuing.
 */
using System.Linq;
using Xunit;

public class RoomsCTests : GameTest
{
	// 会話をタップで最後まで送り、出ていれば入手ポップアップを閉じる
	protected override void Talk()
	{
		base.Talk();
		// The popup is checked after base.Talk has cleared the conversation. If no popup is shown,
		// nothing more is tapped.
		if (Shown("Popup_ItemGet(Clone)")) Tap("Popup_ItemGet(Clone)/button_peke");
	}

	[Fact]
	public void Job18_ChildRoomBirdBoxAndDrawer()
	{
		FlagModel.SetFlag(FlagModel.Key.Story2, true);
		string room = Continue("ChildRoom", "nejimaki"), bird = room + "Extention/BirdNazo", ex = room + "Extention/NejimakiTansuEX/";
		Tap(room + "Box");
		// Tapping the bird box while it is closed gives a line and sets FirstBirdOpenFlow.
		Tap(bird);
		Assert.Equal("この箱、開かないよ～", Line());
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.FirstBirdOpenFlow));
		// The number of taps on each part forms the answer checked on OK: body 1, head 3, wing 2,
		// foot 4. Solving sets OpenBoxFlow, swaps the lid for the solved one and hides the bird.
		Tap(bird + "/Bird/body/colider");
		Taps(bird + "/Bird/head/colider", 3);
		Taps(bird + "/Bird/wing/colider", 2);
		Taps(bird + "/Bird/foot/colider", 4);
		Tap(bird + "/Resize/OK");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow));
		Assert.False(Shown(room + "Box/Huta"));
		Assert.True(Shown(room + "Box/HutaSolu"));
		Assert.False(Shown(bird + "/Bird"));
		Tap(bird + "/boxValue/key");
		Talk();
		// The key inside is Kagi1, the item Corridor2's living-room door takes in RoomsATests.
		Assert.Contains("Kagi1", ItemModel.GetItemBag());
		Tap(bird + "/peke");
		Wait(0.5f);
		Assert.False(Shown(bird));

		// Tapping the chest then opens its close-up. The half-second wait lets the close-up show
		// before the wind-up key from slot 0 is used on it.
		Tap(room + "HasamiColider");
		Tap(room + "Extention/NejimakiTansu/TansuColider");
		Wait(0.5f);
		Use(0, ex + "TansuColider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseNejimakiFlow));
		Assert.DoesNotContain("nejimaki", ItemModel.GetItemBag());
		// The arrow sequence left, right, right, left, right is the chest's answer. After OK the
		// arrows are hidden, and the chest opens to the red ball.
		foreach (string arrow in new[] { "left", "right", "right", "left", "right" }) Tap(ex + arrow);
		Tap(ex + "Resize/OK");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.ClearNejimakiFlow));
		Assert.False(Shown(ex + "right"));
		Tap(ex + "TansuColider");
		Assert.True(Shown(ex + "NejimakiOpen"));
		Tap(ex + "NejimakiOpen/RedBall");
		Talk();
		Assert.Contains("redBall", ItemModel.GetItemBag());
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetRedBallFlow));
	}

	[Fact]
	public void Job18_StudyWallBox134()
	{
		FlagModel.SetFlag(FlagModel.Key.UseHasamiFlow, true);
		string room = Continue("Study", "Kinoita1"), hako = room + "Extention/ExtentionHako/";
		// Opening the globe reveals a board. Taking it puts Kinoita2 right after the Kinoita1 that
		// Continue gave.
		Tap(room + "earth/erathClose");
		Assert.True(Shown(room + "earth/erathOpen"));
		Tap(room + "earth/erathOpen/borad");
		Talk();
		Assert.Equal(new[] { "Kinoita1", "Kinoita2" }, ItemModel.GetItemBag().Take(2));
		Tap(room + "hakoColider");
		// Both boards go into the box one at a time. This sets the red and blue board flags,
		// removes Kinoita2 from the bag and shows OK.
		Use(0, hako + "boardColider"); Talk();
		Use(1, hako + "boardColider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow));
		Assert.DoesNotContain("Kinoita2", ItemModel.GetItemBag());
		Assert.True(Shown(hako + "OK"));
		// Two taps on the second wheel give a wrong answer. The middle digit then reads 0 again
		// and SolutionHakoFlow stays unset.
		Taps(hako + "Coliders/col2", 2);
		Tap(hako + "OK");
		Assert.Equal("どうやら不正解みたいね。", Line());
		Talk();
		Assert.False(FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow));
		Assert.Equal("0", Text(hako + "number/2"));
		// Starting from zero, 1, 3 and 4 taps show 134, the answer. Solving hides OK and shows
		// KamikireFlow in the room.
		Tap(hako + "Coliders/col1");
		Taps(hako + "Coliders/col2", 3);
		Taps(hako + "Coliders/col3", 4);
		Assert.Equal("134", Text(hako + "number/1") + Text(hako + "number/2") + Text(hako + "number/3"));
		Tap(hako + "OK");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow));
		Assert.False(Shown(hako + "OK"));
		Assert.True(Shown(room + "KamikireFlow"));
		// The opened box holds the knob that Corridor2_Closet's padlock takes in RoomsBTests.
		Tap(hako + "OpenColider");
		Assert.True(Shown(hako + "hakoOpen"));
		Tap(hako + "hakoOpen/tsumami");
		Talk();
		Assert.Contains("TetsunoTsumami", ItemModel.GetItemBag());
		Assert.False(Shown(hako + "hakoOpen/tsumami"));
	}

	[Fact]
	public void Job18_LivingFireScreenAndRustyBox()
	{
		string room = Continue("Living", "ShirokijinoNuno", "Aburasashi2"), screen = room + "Extention/ExtentionScreen/", box = room + "Extention/ExtentionSmallBox/";
		// Moving the cushion uncovers the match, which goes to slot 2 after the two items given to
		// Continue.
		Tap(room + "cushion/cushion1");
		Wait(0.2f);
		Tap(room + "marchFrow");
		Talk();
		Assert.Equal("match", ItemModel.GetItemBag()[2]);
		Tap(room + "ExtentionColider");
		// The cloth from slot 0 goes on the screen, then the match from slot 2 lights the fire.
		// The cloth disappears from the screen, and both slots empty, leaving only Aburasashi2 in
		// slot 1.
		Use(0, screen + "screenColider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow));
		Assert.True(Shown(room + "Screen/cloth"));
		Use(2, screen + "fireColider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseMatchFlow) && FlagModel.GetFlag(FlagModel.Key.FireFlow));
		Assert.True(Shown(room + "FireplaceAnime"));
		Assert.True(Shown(room + "Screen/fireScreen"));
		Assert.False(Shown(room + "Screen/cloth"));
		Assert.False(Shown(screen + "WakuInExtention/clothInExtention"));
		Assert.Equal(new[] { "", "Aburasashi2", "" }, ItemModel.GetItemBag().Take(3));
		Tap(screen + "peke");
		Wait(0.5f);
		// The rusty box stays shut until the oiler in slot 1 is used on it. Once it is open,
		// tapping again hides the upper part so the small key can be taken.
		Tap(room + "ExtentionSmallBoxColider");
		Tap(box + "sabiColider");
		Assert.Equal("ねえ、すっごくかたくて……開かないよ。", Line());
		Talk();
		Use(1, box + "sabiColider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.OpenSmallBoxFlow));
		Assert.False(Shown(box + "smallBoxSabi"));
		Tap(box + "sabiColider");
		Assert.False(Shown(box + "smallBoxUp"));
		Tap(box + "smaBoxKey");
		Talk();
		Assert.Contains("smallKey", ItemModel.GetItemBag());
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetSmallBoxKeyFlow));
	}

	[Fact]
	public void Job18_FujinRoomRingBox3568()
	{
		FlagModel.SetFlag(FlagModel.Key.Story4, true);
		string room = Continue("FujinRoom", "redRing", "blueRing"), box = room + "Extention/ExtentionRingBox/";
		Tap(room + "TanaColider");
		Tap(room + "Extention/ExtentionTana/ringColider");
		Wait(0.5f);
		Obj(box + "Komados").SetActive(false); // 本物のプレハブでは、指輪が揃うまで隠れている
		// The rings are placed from slot 1 and then slot 0. With both in, the rings, OK and the
		// dials are shown, and both slots are empty.
		Use(1, box + "Colider"); Talk();
		Use(0, box + "Colider"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseRedFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueFlow));
		Assert.True(Shown(box + "red") && Shown(box + "blue") && Shown(box + "Resize/OK") && Shown(box + "Komados"));
		Assert.Equal(new[] { "", "" }, ItemModel.GetItemBag().Take(2));
		// One more tap on the box sets RingSet before the dials are turned.
		Tap(box + "Colider");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.RingSet));
		// Taps of 3, 5, 6 and 8 on the four windows form 3568. OK then sets the solution flag,
		// hides OK and shows the key.
		Taps(box + "Komados/Komado1", 3);
		Taps(box + "Komados/Komado2", 5);
		Taps(box + "Komados/Komado3", 6);
		Taps(box + "Komados/Komado4", 8);
		Tap(box + "Resize/OK");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow));
		Assert.False(Shown(box + "Resize/OK"));
		Assert.True(Shown(box + "JuelBGOpen/key"));
		// 鍵を取らずに終了して続きから入っても、開いた箱に鍵が残る
		Restart();
		TapContinue();
		Tap(room + "TanaColider");
		Tap(room + "Extention/ExtentionTana/ringColider");
		Wait(0.5f);
		// After continuing, the open jewel box is shown without solving the puzzle again.
		Assert.True(Shown(box + "JuelBGOpen"));
		Tap(box + "JuelBGOpen/key");
		Talk();
		Assert.Contains("key2", ItemModel.GetItemBag());
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetKeyxFlow));
	}

	[Fact]
	public void Job18_FujinRoomPaintingStaysOffInTheSecondPlaythrough()
	{
		FlagModel.SetFlag(FlagModel.Key.Story4, true);
		FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
		string room = Continue("FujinRoom");
		// In the second playthrough, the first tap on the painting in the close-up sets
		// OutKaigaFlow. A second tap closes the close-up, which is checked after half a second.
		Tap(room + "KaigaColider");
		Tap(room + "Extention/ExtentionKaiga/KaigaColider");
		Assert.True(FlagModel.GetFlag(FlagModel.Key.OutKaigaFlow));
		Tap(room + "Extention/ExtentionKaiga/KaigaColider");
		Wait(0.5f);
		Assert.False(Shown(room + "Extention/ExtentionKaiga"));
	}

	[Fact]
	public void Job18_HostRoomDiaryAndSafeNagagutsu()
	{
		FlagModel.SetFlag(FlagModel.Key.Story5, true);
		string room = Continue("HostRoom", "redBall", "blueBall"), diary = room + "Extention/ExtentionDiarly", kinko = room + "Extention/ExtentionKinko";
		Tap(room + "diaryColider");
		Talk();
		// Each right arrow turns a diary page and shows a line; the second page uses the diary2
		// sprite.
		Tap(diary + "/Direction/direction_right");
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/diary2", Sprite(diary));
		Assert.Equal("あ、私が知ってる本ばっかりだ！", Line());
		Talk();
		// After four more turns, each followed by Talk, the sprite is diary1 again. One more turn
		// and Talk come before the diary is closed.
		for (int i = 0; i < 4; i++) { Tap(diary + "/Direction/direction_right"); Talk(); }
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/diary1", Sprite(diary));
		Tap(diary + "/Direction/direction_right");
		Talk();
		Tap(diary + "/peke");
		Wait(0.5f);
		// 開き直すと 1 ページ目の絵から
		Tap(room + "diaryColider");
		Talk();
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/diary1", Sprite(diary));
		Tap(diary + "/peke");
		Wait(0.5f);

		Tap(room + "kinkoColider");
		// Both balls are placed, from slots 0 and 1. The ball slot then hides, and the four letter
		// dials and OK appear.
		Use(0, kinko + "/BallCol"); Talk();
		Use(1, kinko + "/BallCol"); Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow));
		Assert.False(Shown(kinko + "/BallCol"));
		Assert.True(Shown(kinko + "/Coliders") && Shown(kinko + "/OK"));
		// One tap on dial 1 shows ガ. A wrong OK resets it to ア and leaves SolutionKinkoFlow unset.
		Tap(kinko + "/Coliders/1");
		Assert.Equal("ガ", Text(kinko + "/string/1"));
		Tap(kinko + "/OK");
		Assert.Equal("んうう、わたしこういうの苦手……。", Line());
		Talk();
		Assert.False(FlagModel.GetFlag(FlagModel.Key.SolutionKinkoFlow));
		Assert.Equal("ア", Text(kinko + "/string/1"));
		// From the reset, taps of 3, 1, 5 and 4 spell ナガグツ across the four dials, which solves the
		// safe.
		Taps(kinko + "/Coliders/1", 3);
		Taps(kinko + "/Coliders/2", 1);
		Taps(kinko + "/Coliders/3", 5);
		Taps(kinko + "/Coliders/4", 4);
		Assert.Equal("ナガグツ", string.Concat(Enumerable.Range(1, 4).Select(i => Text(kinko + "/string/" + i))));
		Tap(kinko + "/OK");
		Talk();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.SolutionKinkoFlow));
		Assert.False(Shown(kinko + "/Coliders") || Shown(kinko + "/OK"));
		// Once the safe is solved, tapping it swaps in the open sprite and hides the letters.
		// Closing it after taking key3 opens a story.
		Tap(kinko);
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/kinkoOpen", Sprite(kinko));
		Assert.False(Shown(kinko + "/string"));
		Tap(kinko + "/key3");
		Talk();
		Assert.Contains("key3", ItemModel.GetItemBag());
		Assert.False(Shown(kinko + "/key3"));
		Tap(kinko + "/peke");
		Assert.True(Shown("Story(Clone)"));
	}
}
