using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
	// テスト用の部品は root の下に置き、テストの終わりに root ごと消える
	GameObject Make(string name)
	{
		if (root == null) root = new GameObject("Scene");
		var go = new GameObject(name);
		go.transform.parent = root.transform;
		return go;
	}

	static int Frames(float since) { return (int)Math.Round((Time.time - since) * 60); }

	[Fact]
	public void L3_TasksOfOneNameRunInTurnOthersTogetherAndClearDropsAll()
	{
		var tasks = Make("Tasks").AddComponent<L3_MonoBehaviour>();
		var log = new List<string>();
		var frames = new List<int>();
		float t0 = Time.time;
		Action<string> mark = name => { log.Add(name); frames.Add(Frames(t0)); };
		tasks.AddWaitTask("fade", 0.5f, () => mark("fade1 start"), () => mark("fade1 end"));
		tasks.AddAnimationTask("fade", 0.5f, 0.25f, 0, 0, 0, 1, L3_Easing.Linear, () => mark("fade2 start"), null, null, () => mark("fade2 end"));
		tasks.AddWaitTask("wait", 0.25f, null, () => mark("wait end"));
		Wait(1.5f);
		Assert.Equal(new[] { "fade1 start", "wait end", "fade1 end", "fade2 start", "fade2 end" }, log);
		int[] expected = { 1, 15, 30, 45, 75 };
		for (int i = 0; i < expected.Length; i++) Assert.InRange(frames[i], expected[i], expected[i] + 1);

		log.Clear();
		tasks.AddWaitTask("a", 0.1f, null, () => log.Add("a"));
		tasks.AddWaitTask("a", 0.1f, null, () => log.Add("a2"));
		tasks.AddWaitTask("b", 0.1f, null, () => log.Add("b"));
		tasks.TaskAllClear();
		Wait(0.5f);
		Assert.Empty(log);
	}

	[Fact]
	public void L3_AnimationTaskEndsExactlyOnItsToValue()
	{
		var tasks = Make("Tasks").AddComponent<L3_MonoBehaviour>();
		var values = new List<float>();
		var log = new List<string>();
		tasks.AddAnimationTask("move", 0.2345f, 0, 0, 0, 3f, 7.3f, L3_Easing.Linear, null, () => log.Add("end " + (values.Last() == 7.3f)), values.Add, () => log.Add("complete"));
		Wait(0.5f);
		Assert.Equal(7.3f, values.Last());
		Assert.True(values.Take(values.Count - 1).All(v => v >= 3f && v < 7.3f));
		Assert.Equal(new[] { "end True", "complete" }, log);

		var shake = new List<float>();
		tasks.AddAnimationTask("shake", 0.3f, 0, 0, 0, 10f, 25f, L3_Easing.QuinticJump, null, null, shake.Add, null);
		Wait(0.5f);
		Assert.True(shake.Max() > 24f);
		Assert.Equal(10f, shake.Last());
	}

	[Fact]
	public void L3_ChangeLayoutClearsPopupsAndStoryAndPopupsViewAgain()
	{
		Start();
		Tap("Layout_Title(Clone)/Start1");
		Wait(0.5f);
		Tap(Game + "tetu");
		Tap(Game + "tuto2");
		Assert.True(Shown("Story(Clone)"));
		Assert.True(Shown("Popup_ItemGet(Clone)"));
		Assert.True(Shown("Popup_TutoRial2(Clone)"));

		Tap(Game + "Debug");
		Assert.Equal(new[] { "DebugRoom(Clone)" }, Children(root));
		Tap("DebugRoom(Clone)/Button2");
		Wait(0.5f);
		Tap(Game + "tetu");
		Tap(Game + "tuto2");
		Assert.True(Shown("Popup_ItemGet(Clone)"));
		Assert.True(Shown("Popup_TutoRial2(Clone)"));
		Assert.Equal(new[] { "Tetsunobou1", "Tetsunobou1" }, ItemModel.GetItemBag().Take(2));
	}

	[Fact]
	public void Job31_ElongAndEstringKeepTheirValueEncoded()
	{
		var number = new Elong(42);
		Assert.Equal(42, number.Value);
		number.Value = -9000000000L;
		Assert.Equal(-9000000000L, number.Value);
		Assert.Equal(0, new Elong().Value);

		var text = new Estring("マリーとレオーネ, 1");
		Assert.Equal("マリーとレオーネ, 1", text.Value);
		string key = (string)typeof(Estring).GetField("codeKey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(text);
		string coded = (string)typeof(Estring).GetField("codedValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(text);
		Assert.Matches("^[0-9]{6}$", key);
		Assert.DoesNotContain("マリー", coded);
		Assert.Equal("マリーとレオーネ, 1", L3_Blowfish.GetWebclapBlowfishDecodedText(coded, key));
		text.Value = string.Empty;
		Assert.Equal(string.Empty, text.Value);
		Assert.Equal(string.Empty, new Estring().Value);
	}

	[Fact]
	public void Job32_RenderBehavioursMoveEachFrame()
	{
		var rotate = Make("Rotate").AddComponent<RotateBehaviour>();
		rotate.RotationAmount = new Vector3(0, 45, 10);
		var target = Make("Target");
		target.transform.position = new Vector3(10, 0, 0);
		var look = Make("Look").AddComponent<LookAtBehaviour>();
		look.Target = target.transform;
		var lookCamera = Make("LookCamera").AddComponent<LookAtCameraBehaviour>();
		GameObject scrollGO = Make("Scroll");
		var sprite = scrollGO.AddComponent<SpriteRenderer>();
		scrollGO.AddComponent<ScrollBehaviour>().uvAnimationRate = new Vector2(0.5f, 0.25f);

		Wait(2f);
		Assert.Equal(90f, rotate.transform.eulerAngles.y, 2);
		Assert.Equal(20f, rotate.transform.eulerAngles.z, 2);
		Assert.Equal(90f, look.transform.eulerAngles.y, 2);
		Assert.Equal(new Vector3(0, 0, 0).ToString(), lookCamera.transform.eulerAngles.ToString());
		Assert.Equal(1f, sprite.materials[0].textureOffsets["_MainTex"].x, 2);
		Assert.Equal(0.5f, sprite.materials[0].textureOffsets["_MainTex"].y, 2);
		target.transform.position = new Vector3(0, 0, -10);
		Wait(UnityHost.FrameTime);
		Assert.Equal(180f, look.transform.eulerAngles.y, 2);

		sprite.enabled = false;
		Wait(1f);
		Assert.Equal(1f, sprite.materials[0].textureOffsets["_MainTex"].x, 1);
		sprite.enabled = true;
		Wait(UnityHost.FrameTime);
		Assert.Equal(1.5f, sprite.materials[0].textureOffsets["_MainTex"].x, 1);
	}

	[Fact]
	public void Job32_ButtonActionPlaysPressAndRelease()
	{
		GameObject button = Make("Button");
		button.AddComponent<ButtonAction>();
		GameObject animated = Make("Animated");
		animated.AddComponent<Animator>();
		animated.AddComponent<ButtonAction>();
		Wait(UnityHost.FrameTime);

		Animator animator = button.GetComponent<Animator>();
		Assert.Equal("Scenes/MainScene/Layout/Title/ButtonAction", animator.runtimeAnimatorController.name);
		foreach (var handler in button.GetComponents<L3_ClickEventHandler>()) typeof(L3_ClickEventHandler).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(handler, null);
		Assert.Equal("OnPress", animator.playingState);
		Assert.True(UnityHost.Tap(button));
		Assert.Equal("OnRelease", animator.playingState);

		Assert.Null(animated.GetComponent<Animator>().runtimeAnimatorController);
		Assert.False(UnityHost.Tap(animated));
	}

	[Fact]
	public void Job32_PopupAnimationControllerViewsAndHidesTheRoomsCloseUp()
	{
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		string room = Continue("Corridor5");
		Tap(room + "doorColider");
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
		Assert.True(PopupAnimationController.extentionOpenFlag);

		Tap(room + "Extention/ExtentionForImaDoor/peke");
		Animator animator = Obj(room + "Extention/ExtentionForImaDoor").GetComponent<Animator>();
		Assert.Equal("Scenes/MainScene/Layout/Game/Room/Corridor3/Popup/PopupAnimation", animator.runtimeAnimatorController.name);
		Assert.Equal("Popup_close", animator.playingState);
		Assert.False(PopupAnimationController.extentionOpenFlag);
		Wait(0.1f);
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
		Wait(0.1f);
		Assert.False(Shown(room + "Extention/ExtentionForImaDoor"));

		Tap(room + "doorColider");
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
	}

	[Fact]
	public void Job32_GetAllListsEveryDescendantDepthFirst()
	{
		GameObject top = Make("Top");
		GameObject a = Make("A"), a1 = Make("A1"), b = Make("B"), b1 = Make("B1");
		a.transform.parent = top.transform;
		a1.transform.parent = a.transform;
		b.transform.parent = top.transform;
		b1.transform.parent = b.transform;
		b.SetActive(false);
		Assert.Equal(new[] { "A", "A1", "B", "B1" }, top.GetAll().Select(g => g.name));
		Assert.Empty(a1.GetAll());
	}
}
