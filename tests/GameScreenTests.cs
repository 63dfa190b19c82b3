using System.Linq;
using UnityEngine;
using Xunit;

public class GameScreenTests : GameTest
{
	const string Game = "Layout_Game(Clone)/";
	const string Rooms = Game + "RoomParent/";
	const string Popup = "Popup_ItemGet(Clone)/";

	// セーブした部屋とバッグで起動し、タイトルの「続きから」で入る
	void Continue(string room, params string[] bag)
	{
		UserData.SetRoomName(room);
		for (int i = 0; i < bag.Length; i++) UserData.SetItemBagItem(i, bag[i]);
		Start();
		Tap("Layout_Title(Clone)/Continue");
		Wait(0.5f);
	}

	void Bag(int slot) { Tap(Game + "ItemBag/Coliders/item" + slot); }

	bool[] Row(string path) { return Enumerable.Range(0, 5).Select(i => Shown(Game + path + i)).ToArray(); }

	static string Sprite(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void Job11_EnterAtTheSavedRoomWithHeaderAndBag()
	{
		FlagModel3.SetFlag(FlagModel3.Key.Coin1, true);
		UserData.SetCoinNumber(2);
		Continue("Study", "Kinoita2", "", "match");
		Assert.NotNull(Obj(Rooms + "Study(Clone)"));
		Assert.Equal("書斎", Text(Game + "Header/NowPoint/TextMeshPro"));
		Assert.Equal("3", Text(Game + "Header/ForComplete/CoinNumber"));
		Assert.Equal("2", Text(Game + "Header/CoinCount/CoinNumber"));
		Assert.Equal(new[] { true, false, true, false, false }, Row("ItemBag/Item/item"));
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/Item/get_match", Sprite(Obj(Game + "ItemBag/Item/item2")));
	}

	[Fact]
	public void Job12_MoveToTheNextRoomThroughTheFade()
	{
		System.Func<string, float> alpha = name => Obj(Rooms + name).GetComponent<SpriteRenderer>().color.a;
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		Continue("");
		Assert.Equal("玄関", Text(Game + "Header/NowPoint/TextMeshPro"));
		Tap(Rooms + "Entry(Clone)/Direction/direction_back");
		Wait(0.1f);
		Assert.InRange(alpha("BlackOut1"), 0.3f, 0.7f);
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
		Wait(0.15f);
		Assert.Null(Obj(Rooms + "Entry(Clone)"));
		Assert.Equal(0, alpha("BlackOut1"));
		Assert.InRange(alpha("BlackOut2"), 0.5f, 1f);
		Assert.Equal("廊下3", Text(Game + "Header/NowPoint/TextMeshPro"));
		Assert.Equal("Corridor3", UserData.GetRoomName());
		Wait(0.3f);
		Assert.Equal(0, alpha("BlackOut2"));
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
		Tap(Rooms + "Corridor3(Clone)/Direction/direction_left");
		Wait(1f);
		Assert.Equal(new[] { "BlackOut1", "BlackOut2", "Corridor4(Clone)" }, Obj(Game + "RoomParent").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
		Assert.Equal("Corridor4", UserData.GetRoomName());
	}

	[Fact]
	public void Job13_PickUpAnItem()
	{
		Continue("Corridor3", "Kinoita2");
		Tap(Rooms + "Corridor3(Clone)/Cabinet");
		Tap(Rooms + "Corridor3(Clone)/Extention/ExtentionCabinet/ironRod");
		Assert.Equal(new[] { "Kinoita2", "Tetsunobou1", "", "", "" }, ItemModel.GetItemBag());
		Assert.Equal("Tetsunobou1", UserData.GetItemBagItem(1));
		Assert.Equal(new[] { true, true, false, false, false }, Row("ItemBag/Item/item"));
		Assert.Equal("Scenes/MainScene/Layout/Game/Image/Item/get_ironRod", Sprite(Obj(Game + "ItemBag/Item/item1")));
		Assert.Equal("鉄の棒", Text(Popup + "ItenName"));
		Assert.Equal("Scenes/MainScene/Layout/Popup/Image/Item/ironRod", Sprite(Obj(Popup + "ItemImage")));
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
		Bag(1);
		Assert.Equal(new[] { false, true, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
		Bag(1);
		Assert.Equal("丸い木", Text(Popup + "ItenName"));
		Assert.Equal("中央に穴が開いてるようですよ。", Text(Game + "TapText/TextDetail"));
		Assert.Equal("レオーネ", Text(Game + "TapText/CharaName"));
		Tap(Popup + "button_peke");
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
	}

	[Fact]
	public void Job14_EmptySlotKeepsTheSelectionAndAnotherItemMovesIt()
	{
		Continue("Corridor3", "Tetsunobou1", "Maruiki");
		Bag(0);
		Bag(3);
		Assert.Equal(new[] { true, false, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Equal("Tetsunobou1", EscapeGameManager.selectedItemID);
		Bag(1);
		Assert.Equal(new[] { false, true, false, false, false }, Row("ItemBag/Selected/item"));
		Assert.Null(Obj("Popup_ItemGet(Clone)"));
		Bag(1);
		Bag(0);
		Bag(0);
		Assert.Equal("鉄の棒", Text(Popup + "ItenName"));
		Assert.Single(root.transform.Cast<Transform>(), t => t.name == "Popup_ItemGet(Clone)");
	}

	[Fact]
	public void Job15_CombineTwoPairs()
	{
		Continue("Corridor3", "Tetsunobou1", "Maruiki", "NeedleCossion", "Tomegu");
		Bag(0);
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
			Tap(Popup + "PopupDiaBuyBase");
			Assert.Equal("鉄の棒のようですね。", Text(Game + "TapText/TextDetail"));
			Assert.True(Shown(Game + "TapText"));
			Assert.Equal(new[] { "Tetsunobou1", "Tomegu", "", "", "" }, ItemModel.GetItemBag());
		}
	}

	[Fact]
	public void Job17_UseTheDoorknobOnTheChildRoomDoor()
	{
		const string room = Rooms + "Corridor4(Clone)/";
		Continue("Corridor4", "Doanobu");
		Tap(room + "doorColider");
		Bag(0);
		Tap(room + "Extention/ExtentionChildRoom/doanobuColider");
		Assert.True(Shown(room + "Extention/ExtentionChildRoom/doanobuAtRoom"));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseDoanobuFlow));
		Assert.Equal("", UserData.GetItemBagItem(0));
		Assert.Equal(new bool[5], Row("ItemBag/Item/item"));
		Assert.Equal(new bool[5], Row("ItemBag/Selected/item"));
		Assert.Equal("わぁい！これで入れるよ！", Text(Game + "TapText/TextDetail"));
		Tap(room + "doorColider");
		Wait(0.5f);
		Assert.NotNull(Obj(Rooms + "ChildRoom(Clone)"));
	}

	[Fact]
	public void Job17_TheHoleTakesOnlyTheLadder()
	{
		const string room = Rooms + "Corridor1(Clone)/";
		Continue("Corridor1", "Doanobu", "Hashigo");
		Bag(0);
		Tap(room + "Omote/HshigoColider");
		Assert.Equal("わわっ、深い穴！", Text(Game + "TapText/TextDetail"));
		Assert.Null(Obj(room + "Omote/Hashigo"));
		Assert.Equal(new[] { "Doanobu", "Hashigo", "", "", "" }, ItemModel.GetItemBag());
		Bag(1);
		Tap(room + "Omote/HshigoColider");
		Assert.True(Shown(room + "Omote/Hashigo"));
		Assert.True(FlagModel.GetFlag(FlagModel.Key.UseHashigoFlow));
		Assert.Equal(new[] { "Doanobu", "", "", "", "" }, ItemModel.GetItemBag());
		Assert.NotNull(Obj("Story(Clone)"));
		Assert.Equal("Story3", StoryController.thisStoryID);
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
			Restart();
			Tap("Layout_Title(Clone)/Continue");
			Wait(0.5f);
			Tap(Rooms + coins[i].Item1 + "(Clone)/" + coins[i].Item2);
			Wait(0.5f);
			Assert.Equal(i + 1, CoinModel.GetCoinCount());
			Assert.Equal((i + 1).ToString(), Text(Game + "Header/CoinCount/CoinNumber"));
			Assert.False(Shown(Rooms + coins[i].Item1 + "(Clone)/" + coins[i].Item2));
			Assert.Equal(i < 3, Shown("Popup_GetCoin(Clone)"));
			Assert.Equal(i == 3, Shown("Popup_CoinConplete(Clone)"));
			Assert.Equal(i < 3, Shown(Game + "Header/ForComplete"));
			Tap(i < 3 ? "Popup_GetCoin(Clone)/button_peke" : "Popup_CoinConplete(Clone)/PopupDiaBuyBase");
			Assert.Null(Obj(i < 3 ? "Popup_GetCoin(Clone)" : "Popup_CoinConplete(Clone)"));
		}
		Assert.Equal("0", Text(Game + "Header/ForComplete/CoinNumber"));
		Assert.True(Shown(Game + "Header/CoinComplete"));
		Restart();
		Tap("Layout_Title(Clone)/Continue");
		Wait(0.5f);
		Assert.Null(Obj("Popup_CoinConplete(Clone)"));
		Assert.True(Shown(Game + "Header/CoinComplete"));
		Assert.False(Shown(Game + "Header/ForComplete"));
		Assert.Equal(4, UserData.GetCoinNumber());
	}
}
