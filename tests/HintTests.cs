using System;
using System.Linq;
using GameServerStub;
using Store;
using Xunit;

public class HintTests : GameTest
{
	const string Hint = "Layout_Hint(Clone)/";
	const string List = Hint + "HintManager/HintParent/";
	const string Detail = "Layout_HintDetail(Clone)/";

	// 新しいゲームを始めて、ゲーム画面のヒントボタンで一覧を開く
	void OpenHints(string start = "Start1")
	{
		Start();
		Tap("Layout_Title(Clone)/" + start);
		Tap(Game + "Header/Hint_Button");
		Wait(1);
	}

	void Page(string arrow)
	{
		Tap(Hint + "Direction/direction_" + arrow);
		Wait(1.5f);
	}

	string Listed() { return string.Join(",", Children(Obj(List.TrimEnd('/')))); }

	bool Priced(int id) { return Shown(List + "Hint" + id + "/HintUnit/HintUnitCoinBase"); }

	[Fact]
	public void Job22_ListPagesSixHintsAndBoughtOnesHaveNoPrice()
	{
		CoinFlagModel.SetFlag(CoinFlagModel.Key.AlreadyHint2, true);
		OpenHints();
		Assert.Equal("Hint1,Hint2,Hint3,Hint4,Hint5,Hint6", Listed());
		Assert.Equal("1. 子供部屋への入り方", Text(List + "Hint1/HintUnit/HintDetailTitle"));
		Assert.Equal("2", Text(List + "Hint3/HintUnit/HintUnitCoinBase/NeedCoin"));
		Assert.True(Priced(1));
		Assert.False(Priced(2));
		Assert.False(Shown(Hint + "Direction/direction_left"));

		Page("right");
		Assert.Equal("Hint7,Hint8,Hint9,Hint10,Hint11,Hint12", Listed());
		Assert.True(Shown(Hint + "Direction/direction_left"));
		Page("right");
		Page("right");
		Assert.Equal("Hint19,Hint20,Hint21,Hint22,Hint23", Listed());
		Assert.False(Shown(Hint + "Direction/direction_right"));
		Page("left");
		Assert.Equal("Hint13,Hint14,Hint15,Hint16,Hint17,Hint18", Listed());
		Assert.True(Shown(Hint + "Direction/direction_right"));
	}

	[Fact]
	public void SecondPlaythroughHintsAddAPageAtTheEnd()
	{
		FlagModel3.SetFlag(FlagModel3.Key.FlowClear, true);
		OpenHints("Start2");
		Page("right");
		Page("right");
		Page("right");
		Assert.Equal("Hint19,Hint20,Hint21,Hint22,Hint23,Hint24", Listed());
		Assert.Equal("24. ２週目：手順①", Text(List + "Hint24/HintUnit/HintDetailTitle"));
		Assert.True(Shown(Hint + "Direction/direction_right"));
		Page("right");
		Assert.Equal("Hint25", Listed());
		Assert.False(Shown(Hint + "Direction/direction_right"));
		Assert.True(Shown(Hint + "Direction/direction_left"));

		Restart();
		Tap("Layout_Title(Clone)/Continue");
		Tap(Game + "Header/Hint_Button");
		Wait(1);
		Page("right");
		Page("right");
		Page("right");
		Assert.Contains("Hint24", Listed());
	}

	[Fact]
	public void Job23_BuyAHintWithCoinsThenItOpensAtOnce()
	{
		UserData.SetCoinNumber(3);
		OpenHints();
		Tap(List + "Hint3");
		Assert.Null(Obj("Layout_HintDetail(Clone)"));
		Tap("Popup_CoinUseConfirm(Clone)/button_ok");
		Assert.Equal(1, UserData.GetCoinNumber());
		Assert.True(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint3));
		Assert.Equal("3. おもちゃ箱の開け方", Text(Detail + "HintDetailTtitle"));
		Assert.Null(Obj("Popup_CoinUseConfirm(Clone)"));

		Tap(Detail + "Back");
		Assert.False(Priced(3));
		Tap(List + "Hint3");
		Assert.NotNull(Obj("Layout_HintDetail(Clone)"));
		Assert.Equal(1, CoinModel.GetCoinCount());

		Tap(Detail + "Back");
		Tap(List + "Hint4");
		Assert.True(Shown("Popup_CoinDisable(Clone)"));
		Assert.Null(Obj("Popup_CoinUseConfirm(Clone)"));
		Assert.Equal(1, CoinModel.GetCoinCount());
		Tap("Popup_CoinDisable(Clone)/button_ok");
		Assert.Null(Obj("Popup_CoinDisable(Clone)"));
	}

	[Fact]
	public void ACancelSpendsNothing()
	{
		UserData.SetCoinNumber(1);
		OpenHints();
		foreach (string cancel in new[] { "button_stop", "button_peke" })
		{
			Tap(List + "Hint1");
			Tap("Popup_CoinUseConfirm(Clone)/" + cancel);
			Assert.Null(Obj("Popup_CoinUseConfirm(Clone)"));
		}
		Wait(1);
		Assert.Equal(1, UserData.GetCoinNumber());
		Assert.Equal("1", Text(Hint + "HintHeader/CoinCount/CoinNumber"));
		Assert.False(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint1));
		Assert.True(Priced(1));
		Assert.Null(Obj("Layout_HintDetail(Clone)"));
	}

	[Fact]
	public void Job24_DetailShowsTheHintAndGoesBackToTheList()
	{
		CoinFlagModel.SetFlag(CoinFlagModel.Key.AlreadyHint9, true);
		OpenHints();
		Page("right");
		Tap(List + "Hint9");
		Assert.Equal("9. 物置の開け方②", Text(Detail + "HintDetailTtitle"));
		Assert.Contains("答えは左から「1725」", Text(Detail + "HintDetailValue/HintDetailText"));
		Assert.Equal("4", Text(Detail + "HintHeader/ForComplete/CoinNumber"));

		Tap(Detail + "Back");
		Assert.Null(Obj("Layout_HintDetail(Clone)"));
		Assert.Equal("Hint7,Hint8,Hint9,Hint10,Hint11,Hint12", Listed());
		Tap(List + "Hint9");
		Tap(Detail + "HintHeader/ToGameButton");
		Assert.Null(Obj("Layout_Hint(Clone)"));
		Assert.NotNull(Obj(Rooms + "Entry(Clone)"));
	}

	[Fact]
	public void Job25_AllHintsOpenOnlyForAPaidAnswer()
	{
		OpenHints();
		Tap(Hint + "AllOpenHint");
		Tap("Popup_KakinAllOpen(Clone)/Yes");
		Tap(List + "Hint1");
		Tap("Popup_CoinDisable(Clone)/AllApen");
		Popup_PleaseLeviewAllOpen.View();
		Tap("Popup_PleaseLeviewAllOpen(Clone)/Yes");
		Wait(1);
		Assert.Equal(0, GentlmanStone.stoneCount);
		Assert.True(Priced(1));
		Assert.True(Shown(Hint + "AllOpenHint"));
		Assert.False(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint1));
		Assert.Null(Obj("Popup_KakinAllOpen(Clone)"));
		Assert.Null(Obj("Popup_CoinDisable(Clone)"));
		Assert.Null(Obj("Popup_PleaseLeviewAllOpen(Clone)"));

		try
		{
			Billing.AnswerPaid = true;
			Tap(Hint + "AllOpenHint");
			Tap("Popup_KakinAllOpen(Clone)/Yes");
			Wait(1);
			Assert.Equal(1, GentlmanStone.stoneCount);
			Assert.Empty(Billing.GetUnconsumedPurchases());
		}
		finally
		{
			Billing.AnswerPaid = false;
		}
		Assert.False(Shown(Hint + "AllOpenHint"));
		Assert.False(Shown(Hint + "GetHintCoin"));
		Assert.All(Enumerable.Range(1, 6), id => Assert.False(Priced(id)));
		Assert.True(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint50));
		Tap(List + "Hint5");
		Assert.Equal("5. 書斎の壁箱①", Text(Detail + "HintDetailTtitle"));
	}

	[Fact]
	public void PaidPurchaseTheServerMissedIsCreditedAtTheNextLogin()
	{
		OpenHints();
		try
		{
			Billing.AnswerPaid = true;
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + GameServer.FreePort() + "/");
			Tap(Hint + "AllOpenHint");
			Tap("Popup_KakinAllOpen(Clone)/Yes");
			Assert.True(Shown("Popup_ServerError(Clone)"));
			Assert.Equal(0, GentlmanStone.stoneCount);
			Assert.True(Priced(1));
			Tap("Popup_ServerError(Clone)/PopupButtonBack");

			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
			Restart();
			TapContinue();
			Assert.Equal(1, GentlmanStone.stoneCount);
			Assert.Empty(Billing.GetUnconsumedPurchases());
		}
		finally
		{
			Billing.AnswerPaid = false;
		}
		Restart();
		Tap("Layout_Title(Clone)/Continue");
		Assert.Equal(1, GentlmanStone.stoneCount);
		Tap(Game + "Header/Hint_Button");
		Wait(1);
		Assert.False(Shown(Hint + "AllOpenHint"));
		Assert.False(Priced(1));
		Tap(List + "Hint1");
		Assert.NotNull(Obj("Layout_HintDetail(Clone)"));
	}

	[Fact]
	public void Job26_MovieGivesACoinOrTellsThereIsNone()
	{
		OpenHints();
		Tap(Hint + "GetHintCoin");
		Tap("Popup_GetHintCoin(Clone)/MovieForCoin");
		Assert.Equal(1, CoinModel.GetCoinCount());
		Assert.True(Shown("Popup_GetCoin(Clone)"));
		Assert.Null(Obj("Popup_GetHintCoin(Clone)"));
		Tap("Popup_GetCoin(Clone)/button_peke");

		Tap(List + "Hint3");
		Tap("Popup_CoinDisable(Clone)/MovieForCoin");
		Assert.Equal(2, UserData.GetCoinNumber());
		Assert.True(Shown("Popup_GetCoin(Clone)"));
		Assert.Null(Obj("Popup_CoinDisable(Clone)"));
		Tap("Popup_GetCoin(Clone)/button_peke");

		try
		{
			Ads.MovieAvailable = false;
			Tap(Hint + "GetHintCoin");
			Tap("Popup_GetHintCoin(Clone)/MovieForCoin");
		}
		finally
		{
			Ads.MovieAvailable = true;
		}
		Assert.True(Shown("Popup_NotEnableWatchMovie(Clone)"));
		Assert.Null(Obj("Popup_GetCoin(Clone)"));
		Assert.Equal(2, CoinModel.GetCoinCount());
		Wait(1);
		Assert.Equal("2", Text(Hint + "HintHeader/CoinCount/CoinNumber"));
	}

	[Fact]
	public void Job27_BannerInTheGameOnlyOutsideTitleClearAndStories8And11()
	{
		Start();
		Assert.False(Ads.BannerShown);
		Tap("Layout_Title(Clone)/Start1");
		Assert.True(Ads.BannerShown);
		Tap(Game + "Debug");
		Tap("DebugRoom(Clone)/Button3");
		Assert.True(Ads.BannerShown);
		Tap("DebugRoom(Clone)/Button1");
		Assert.False(Ads.BannerShown);
		Tap("DebugRoom(Clone)/Button2");
		Assert.True(Ads.BannerShown);
		Tap(Game + "Debug");
		Tap("DebugRoom(Clone)/Button5");
		Assert.False(Ads.BannerShown);
		Tap("DebugRoom(Clone)/Button2");
		Tap(Game + "ToClearButton");
		Assert.False(Ads.BannerShown);
		Wait(7);
		Assert.True(Ads.BannerShown);
		Tap("Layout_Clear(Clone)/True/ToTitleButton");
		Assert.False(Ads.BannerShown);
	}
}
