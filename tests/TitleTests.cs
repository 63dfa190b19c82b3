/*
 * Checks the title screen: the starting BGM, the Start2 and mute buttons driven by saved flags,
 * the mute toggle reaching every sound source, and skipping the intro animation with a tap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	static bool AllMuted()
	{
		// Reads L3_Sound's private static seSources list by reflection. The BGM and every
		// sound-effect source must be muted; an empty list counts as all muted.
		var se = (List<AudioSource>)typeof(L3_Sound).GetField("seSources", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return Bgm().mute && se.All(s => s.mute);
	}

	[Fact]
	public void Job01_TitleOpensWithBgmAndSavedFlags()
	{
		Start();
		Assert.True(Shown("Layout_Title(Clone)"));
		Assert.Equal("Global/Sound/bgm_maoudamashii_piano13", Bgm().clip.name);
		Assert.True(Bgm().isPlaying);
		// Without FlowClear, Start2 is hidden, and with MuteFlag unset the ON button shows.
		Assert.False(Shown("Layout_Title(Clone)/Start2"));
		Assert.True(Shown("Layout_Title(Clone)/Mute/ON"));
		Assert.False(Shown("Layout_Title(Clone)/Mute/OFF"));

		FlagModel3.SetFlag(FlagModel3.Key.FlowClear, true);
		FlagModel3.SetFlag(FlagModel3.Key.MuteFlag, true);
		Restart();
		Assert.True(Shown("Layout_Title(Clone)/Start2"));
		Assert.False(Shown("Layout_Title(Clone)/Mute/ON"));
		Assert.True(Shown("Layout_Title(Clone)/Mute/OFF"));
	}

	[Fact]
	public void Job02_MuteSwapsButtonsAndSurvivesRestart()
	{
		Start();
		// Tapping ON mutes every source and sets MuteFlag, which survives Restart. Tapping OFF
		// unmutes and clears it.
		Tap("Layout_Title(Clone)/Mute/ON");
		Assert.True(Shown("Layout_Title(Clone)/Mute/OFF"));
		Assert.False(Shown("Layout_Title(Clone)/Mute/ON"));
		Assert.True(AllMuted());

		Restart();
		Assert.True(FlagModel3.GetFlag(FlagModel3.Key.MuteFlag));
		Assert.True(AllMuted());
		Assert.True(Shown("Layout_Title(Clone)/Mute/OFF"));
		Tap("Layout_Title(Clone)/Mute/OFF");
		Assert.True(Shown("Layout_Title(Clone)/Mute/ON"));
		Assert.False(Bgm().mute);

		Restart();
		Assert.False(FlagModel3.GetFlag(FlagModel3.Key.MuteFlag));
		Assert.False(Bgm().mute);
		Assert.True(Shown("Layout_Title(Clone)/Mute/ON"));
	}

	[Fact]
	public void Job07_TapOnTitleSkipsItsAnimation()
	{
		Start();
		// Tapping the click target hides it, disables the Animator and leaves Start1 at its final
		// position.
		Tap("Layout_Title(Clone)/ClickTarget");
		Assert.False(Shown("Layout_Title(Clone)/ClickTarget"));
		Assert.False(Obj("Layout_Title(Clone)").GetComponent<Animator>().enabled);
		Assert.Equal(new Vector3(2.8f, -324, -22), Obj("Layout_Title(Clone)/Start1").transform.localPosition);
	}
}
