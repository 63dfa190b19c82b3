/*
 * Checks that flags from all four flag models, the coin count, the item bag and the current room
 * come back after Restart. A hint purchase, a coin pickup and an iron rod pickup in Corridor3 set
 * these values. The test then runs each flag model's UnitTest with standard error redirected into
 * a StringWriter and counts the marks written there.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class SaveDataTests : GameTest
{
	/// <summary>
	/// Path prefix for Corridor3, which is reached from Entry by the back arrow.
	/// </summary>
	const string Room = Rooms + "Corridor3(Clone)/";

	[Fact]
	public void Job30_FlagsCoinsBagAndRoomSurviveARestart()
	{
		// The test starts with one coin and expects 3 after Restart. The change comes from the
		// hint purchase, the room coin and the 2 added by CoinModel.UserGetCoin.
		UserData.SetCoinNumber(1);
		Start();
		Tap("Layout_Title(Clone)/Start1");
		Tap(Game + "Header/Hint_Button");
		Wait(1);
		Tap("Layout_Hint(Clone)/HintManager/HintParent/Hint1");
		Tap("Popup_CoinUseConfirm(Clone)/button_ok");
		Tap("Layout_HintDetail(Clone)/HintHeader/ToGameButton");
		Tap(Rooms + "Entry(Clone)/Direction/direction_back");
		Wait(1);
		Tap(Room + "coin");
		Tap(Room + "Extention/ExtentionCabinet/ironRod");
		FlagModel2.SetFlag(FlagModel2.Key.GetRope, true);
		CoinModel.UserGetCoin(2);

		Restart();
		Assert.True(FlagModel.GetFlag(FlagModel.Key.GetIronRodAtFlow));
		Assert.True(FlagModel2.GetFlag(FlagModel2.Key.GetRope));
		Assert.True(FlagModel3.GetFlag(FlagModel3.Key.Coin1));
		Assert.True(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint1));
		Assert.Equal(3, CoinModel.GetCoinCount());
		TapContinue();
		Assert.False(Shown(Room + "coin"));
		Assert.False(Shown(Room + "Cabinet/ironRod"));
		Assert.Equal("3", Text(Game + "Header/CoinCount/CoinNumber"));
		Assert.Equal("3", Text(Game + "Header/ForComplete/CoinNumber"));
		Assert.Equal("Tetsunobou1", UserData.GetItemBagItem(0));
		Assert.True(Shown(Game + "ItemBag/Item/item0"));

		// Standard error is restored in finally, so a UnitTest call that throws does not leave
		// later output redirected.
		TextWriter stderr = Console.Error;
		var log = new StringWriter();
		try
		{
			Console.SetError(log);
			FlagModel.UnitTest();
			FlagModel2.UnitTest();
			FlagModel3.UnitTest();
			CoinFlagModel.UnitTest();
		}
		finally
		{
			Console.SetError(stderr);
		}
		// Twelve ● marks and no × are expected across the four runs. Coin1 and AlreadyHint1 must
		// still be set afterwards.
		Assert.Equal(12, log.ToString().Count(c => c == '●'));
		Assert.DoesNotContain("×", log.ToString());
		Assert.True(FlagModel3.GetFlag(FlagModel3.Key.Coin1));
		Assert.True(CoinFlagModel.GetFlag(CoinFlagModel.Key.AlreadyHint1));
	}
}
