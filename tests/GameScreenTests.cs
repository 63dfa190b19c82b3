using System.Linq;
using Xunit;

public class GameScreenTests : GameTest
{
	const string Popup = "Popup_ItemGet(Clone)/";

	bool[] Row(string path) { return Enumerable.Range(0, 5).Select(i => Shown(Game + path + i)).ToArray(); }

	[Fact]
	public void Job11_EnterAtTheSavedRoomWithHeaderAndBag()
	{
		FlagModel3.SetFlag(FlagModel3.Key.Coin1, true);
		UserData.SetCoinNumber(2);
		// The empty name leaves slot 1 empty, so match sits in slot 2.
		Continue("Study", "Kinoita2", "", "match");
		Assert.NotNull(Obj(Rooms + "Study(Clone)"));
		Assert.Equal("書斎", Text(Game + "Header/NowPoint/TextMeshPro"));
		// ForComplete shows the coins still to find: 4 minus the Coin1 flag gives 3. CoinCount
		// shows the saved number, 2.
		Assert.Equal("3", Text(Game + "Header/ForComplete/CoinNumber"));
		Assert.Equal("2", Text(Game + "Header/CoinCount/CoinNumber"));
		Assert.Equal(new[] { true, false, true, false, false }, Row("ItemBag/Item/item"));
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/Item/get_match", Sprite(Game + "ItemBag/Item/item2"));
	}

	[Fact]
	public void Job12_MoveToTheNextRoomThroughTheFade()
	{
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		Continue("");
		Assert.Equal("玄関", Text(Game + "Header/NowPoint/TextMeshPro"));
		Tap(Rooms + "Entry(Clone)/Direction/direction_back");
		// At 0.1 s BlackOut1 is half faded and Entry is still there. By 0.25 s the room is swapped
		// and BlackOut2 is fading, and it is clear by 0.55 s.
		Wait(0.1f);
		Assert.InRange(Alpha(Rooms + "BlackOut1"), 0.3f, 0.7f);
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
		Wait(0.15f);
		Assert.Null(Obj(Rooms + "Entry(Clone)"));
		Assert.Equal(0, Alpha(Rooms + "BlackOut1"));
		Assert.InRange(Alpha(Rooms + "BlackOut2"), 0.5f, 1f);
		Assert.Equal("廊下3", Text(Game + "Header/NowPoint/TextMeshPro"));
		Assert.Equal("Corridor3", UserData.GetRoomName());
		Wait(0.3f);
		Assert.Equal(0, Alpha(Rooms + "BlackOut2"));
		Tap(Rooms + "Corridor3(Clone)/Direction/direction_back");
		Wait(0.5f);
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
		Assert.Null(Obj(Rooms + "Corridor3(Clone)"));
	}

	[Fact]
	public void Job12_TapsDuringTheFadeAreIgnored()
	{
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		Continue("Corridor3");
		Tap(Rooms + "Corridor3(Clone)/Direction/direction_right");
		// This second direction tap falls inside the fade and is ignored, so only Corridor4 gets
		// built.
		Tap(Rooms + "Corridor3(Clone)/Direction/direction_left");
		Wait(1f);
		Assert.Equal(new[] { "BlackOut1", "BlackOut2", "Corridor4(Clone)" }, Children(Obj(Game + "RoomParent")).OrderBy(n => n));
		Assert.Equal("Corridor4", UserData.GetRoomName());
	}

	[Fact]
	public void Job13_PickUpAnItem()
	{
		Continue("Corridor3", "Kinoita2");
		Tap(Rooms + "Corridor3(Clone)/Cabinet");
		Tap(Rooms + "Corridor3(Clone)/Extention/ExtentionCabinet/ironRod");
		// The rod goes into the first empty slot, 1, and is saved there.
		Assert.Equal(new[] { "Kinoita2", "Tetsunobou1", "", "", "" }, ItemModel.GetItemBag());
		Assert.Equal("Tetsunobou1", UserData.GetItemBagItem(1));
		Assert.Equal(new[] { true, true, false, false, false }, Row("ItemBag/Item/item"));
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/Item/get_ironRod", Sprite(Game + "ItemBag/Item/item1"));
		Assert.Equal("鉄の棒", Text(Popup + "ItenName"));
		Assert.Equal("Scenes/MainScene/Layout/Popup/Image/Item/ironRod", Sprite(Popup + "ItemImage"));
	}

	[Fact]
	public void Job13_FullBagRefusesTheItem()
	{
		string[] bag = { "Kinoita2", "match", "Hasami", "Kagi1", "rope" };
		Continue("Corridor3", bag);
		Tap(Rooms + "Corridor3(Clone)/Cabinet");
		Tap(Rooms + "Corridor3(Clone)/Extention/ExtentionCabinet/ironRod");
		Assert.True(Shown("Popup_EnableGetPopup(Clone)"));
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
		// A full bag leaves both the bag and the pickup flag unchanged, so the rod can be tried
		// again.
		Assert.Equal(bag, ItemModel.GetItemBag());
		Assert.False(FlagModel.GetFlag(FlagModel.Key.GetIronRodAtFlow));
		Tap("Popup_EnableGetPopup(Clone)/button_peke");
		Assert.Null(Obj("Popup_EnableGetPopup(Clone)"));
		Tap(Rooms + "Corridor3(Clone)/Extention/ExtentionCabinet/ironRod");
		Assert.True(Shown("Popup_EnableGetPopup(Clone)"));
	}

	[Fact]
	public void Job14_SelectABagItemAndOpenIt()
	{
		Continue("Corridor3", "Tetsunobou1", "Maruiki");
		// The first tap on a slot only selects it, and a second tap on the selected slot opens its
		// popup.
		Bag(1);
		Assert.Equal(new[] { false, true, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
		Bag(1);
		Assert.Equal("丸い木", Text(Popup + "ItenName"));
		Assert.Equal("中央に穴が開いてるようですよ。", Line());
		Assert.Equal("レオーネ", Text(Game + "TapText/CharaName"));
		Tap(Popup + "button_peke");
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
	}

	[Fact]
	public void Job14_EmptySlotKeepsTheSelectionAndAnotherItemMovesIt()
	{
		Continue("Corridor3", "Tetsunobou1", "Maruiki");
		Bag(0);
		// Tapping the empty slot 3 keeps slot 0 selected.
		Bag(3);
		Assert.Equal(new[] { true, false, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Equal("Tetsunobou1", EscapeGameManager.selectedItemID);
		Bag(1);
		Assert.Equal(new[] { false, true, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
		Bag(1);
		Bag(0);
		// Opening another item while a popup is up changes that popup's content instead of adding
		// a second one.
		Bag(0);
		Assert.Equal("鉄の棒", Text(Popup + "ItenName"));
		Assert.Single(Children(root), n => n == "Popup_ItemGet(Clone)");
	}

	[Fact]
	public void Job15_CombineTwoPairs()
	{
		Continue("Corridor3", "Tetsunobou1", "Maruiki", "NeedleCossion", "Tomegu");
		Bag(0);
		// This opens slot 0 and then picks slot 1 while the popup is up. Composing puts the result
		// in slot 0 and frees slot 1.
		Bag(0);
		Bag(1);
		Tap(Popup + "PopupDiaBuyBase");
		Assert.Equal(new[] { "Doanobu", "", "NeedleCossion", "Tomegu", "" }, ItemModel.GetItemBag());
		Assert.Equal("ドアノブ", Text(Popup + "ItenName"));
		Assert.Equal(new[] { true, false, true, true, false }, Row("ItemBag/Item/item"));
		Assert.Equal(new bool[5], Row("ItemBag/Selected/item"));
		Tap(Popup + "button_peke");
		Bag(2);
		Bag(2);
		Bag(3);
		Tap(Popup + "PopupDiaBuyBase");
		// The second result goes into the first empty slot, 1, not into slot 2 where its parts
		// were.
		Assert.Equal(new[] { "Doanobu", "driver", "", "", "" }, ItemModel.GetItemBag());
		Assert.Equal("ドライバー", Text(Popup + "ItenName"));
		Assert.Equal("driver", UserData.GetItemBagItem(1));
	}

	[Fact]
	public void Job15_ItemsThatDoNotCombineGiveTheExplanation()
	{
		Continue("Corridor3", "Tetsunobou1", "Tomegu");
		Bag(0);
		Bag(0);
		foreach (int other in new[] { 0, 1 })
		{
			Bag(other);
			Tap(Game + "EscapeGameManager/EventClickTarget");
			Assert.False(Shown(Game + "TapText"));
			// Composing an item with itself, or with one that does not match, only gives the open
			// item's explanation and leaves the bag as it was.
			Tap(Popup + "PopupDiaBuyBase");
			Assert.Equal("鉄の棒のようですね。", Line());
			Assert.True(Shown(Game + "TapText"));
			Assert.Equal(new[] { "Tetsunobou1", "Tomegu", "", "", "" }, ItemModel.GetItemBag());
		}
	}

	[Fact]
	public void Job15_ComposeTapTakesTheShownItemNotOnePickedUpBehindIt()
	{
		Continue("Corridor3", "Maruiki");
		Bag(0);
		Bag(0);
		Tap(Rooms + "Corridor3(Clone)/Cabinet");
		Tap(Rooms + "Corridor3(Clone)/Extention/ExtentionCabinet/ironRod");
		// The popup still shows Maruiki after the rod is picked up behind it, and composing uses
		// Maruiki, not the rod.
		Assert.Equal("丸い木", Text(Popup + "ItenName"));
		Tap(Popup + "PopupDiaBuyBase");
		Assert.Equal(new[] { "Maruiki", "Tetsunobou1", "", "", "" }, ItemModel.GetItemBag());
	}

	[Fact]
	public void Job17_UseTheDoorknobOnTheChildRoomDoor()
	{
		string room = Continue("Corridor4", "Doanobu");
		Tap(room + "doorColider");
		Use(0, room + "Extention/ExtentionChildRoom/doanobuColider");
		Assert.True(Shown(room + "Extention/ExtentionChildRoom/doanobuAtRoom"));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow));
		Assert.Equal("", UserData.GetItemBagItem(0));
		// Using the knob empties its slot and clears both bag rows.
		Assert.Equal(new bool[5], Row("ItemBag/Item/item"));
		Assert.Equal(new bool[5], Row("ItemBag/Selected/item"));
		Assert.Equal("わぁい！これで入れるよ！", Line());
		Tap(room + "doorColider");
		Wait(0.5f);
		Assert.NotNull(Obj(Rooms + "ChildRoom(Clone)"));
	}

	[Fact]
	public void Job17_AnotherItemOnTheHoleIsNotUsed()
	{
		string room = Continue("Corridor1", "Doanobu", "Hashigo");
		Use(0, room + "Omote/HshigoColider");
		Assert.Equal("わわっ、深い穴！", Line());
		// The wrong item on the hole only gives the line. The ladder is not placed and the bag is
		// unchanged.
		Assert.Null(Obj(room + "Omote/Hashigo"));
		Assert.False(FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow));
		Assert.Equal(new[] { "Doanobu", "Hashigo", "", "", "" }, ItemModel.GetItemBag());
	}

	[Fact]
	public void Job19_FourHintCoinsCompleteTheSetOnce()
	{
		FlagModel.SetFlag(FlagModel.Key.Story4, true);
		var coins = new[] { ("Corridor3", "coin"), ("Study", "coin_study"), ("Living", "coin_living"), ("FujinRoom", "coin_fujin") };
		Start();
		for (int i = 0; i < 4; i++)
		{
			UserData.SetRoomName(coins[i].Item1);
			// Each coin is taken after a fresh start, so the count has to survive through the
			// save.
			Restart();
			TapContinue();
			Tap(Rooms + coins[i].Item1 + "(Clone)/" + coins[i].Item2);
			Wait(0.5f);
			Assert.Equal(i + 1, CoinModel.GetCoinCount());
			Assert.Equal((i + 1).ToString(), Text(Game + "Header/CoinCount/CoinNumber"));
			Assert.False(Shown(Rooms + coins[i].Item1 + "(Clone)/" + coins[i].Item2));
			// The first three coins give the GetCoin popup. The fourth gives the completion popup
			// and hides ForComplete.
			Assert.Equal(i < 3, Shown("Popup_GetCoin(Clone)"));
			Assert.Equal(i == 3, Shown("Popup_CoinConplete(Clone)"));
			Assert.Equal(i < 3, Shown(Game + "Header/ForComplete"));
			Tap(i < 3 ? "Popup_GetCoin(Clone)/button_peke" : "Popup_CoinConplete(Clone)/PopupDiaBuyBase");
			Assert.Null(Obj(i < 3 ? "Popup_GetCoin(Clone)" : "Popup_CoinConplete(Clone)"));
		}
		Assert.Equal("0", Text(Game + "Header/ForComplete/CoinNumber"));
		Assert.True(Shown(Game + "Header/CoinComplete"));
		Restart();
		TapContinue();
		// The completion popup comes only once. After a restart, only the header shows the
		// completed set.
		Assert.Null(Obj("Popup_CoinConplete(Clone)"));
		Assert.True(Shown(Game + "Header/CoinComplete"));
		Assert.False(Shown(Game + "Header/ForComplete"));
		Assert.Equal(4, UserData.GetCoinNumber());
	}
}
