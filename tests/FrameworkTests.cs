/*
 * Tests the shared framework parts, some alone on objects built under root and some inside a
 * running game. The task runner is expected to drop every pending task on a clear, and the jump
 * easing is expected to peak and then fall back. Changing the layout is expected to remove the
 * story and pop-ups while each can still be viewed again. The encoded number and text types must
 * return what was stored. The frame-driven behaviours are checked against worked values of time
 * multiplied by rate, together with the button and close-up animation states and the descendant
 * listing.
 */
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
		// root is created only if no earlier step in the test has set it, so the test parts share
		// whatever root the test already has.
		if (root == null) root = new GameObject("Scene");
		var go = new GameObject(name);
		go.transform.parent = root.transform;
		return go;
	}

	[Fact]
	public void L3_TaskAllClearDropsEveryTaskAndQuinticJumpFallsBack()
	{
		var tasks = Make("Tasks").AddComponent<L3_MonoBehaviour>();
		var log = new List<string>();
		tasks.AddWaitTask("a", 0.1f, null, () => log.Add("a"));
		tasks.AddWaitTask("a", 0.1f, null, () => log.Add("a2"));
		tasks.AddWaitTask("b", 0.1f, null, () => log.Add("b"));
		// Three tasks, two of them with the same key "a", are cleared before any frame runs. None
		// of their callbacks may fire even after 0.5 s.
		tasks.TaskAllClear();
		Wait(0.5f);
		Assert.Empty(log);

		var shake = new List<float>();
		// The animation goes from 10 toward 25 over 0.3 s with QuinticJump. The test expects the
		// value to pass 24 on the way and to end back at 10, the start value.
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
		// The first pass shows the story, the item pop-up and the second tutorial together. These
		// are what the debug room jump must clear.
		Assert.True(Shown("Popup_TutoRial2(Clone)"));

		Tap(Game + "Debug");
		// After Debug, only DebugRoom is left under root: the story and both pop-ups are gone.
		Assert.Equal(new[] { "DebugRoom(Clone)" }, Children(root));
		Tap("DebugRoom(Clone)/Button2");
		Wait(0.5f);
		Tap(Game + "tetu");
		Tap(Game + "tuto2");
		Assert.True(Shown("Popup_ItemGet(Clone)"));
		Assert.True(Shown("Popup_TutoRial2(Clone)"));
		// The bag is expected to begin with Tetsunobou1 twice, once from each time tetu was
		// tapped, so the item from the first pass survives the layout change.
		Assert.Equal(new[] { "Tetsunobou1", "Tetsunobou1" }, ItemModel.GetItemBag().Take(2));
	}

	[Fact]
	public void Job31_ElongAndEstringKeepTheirValueEncoded()
	{
		var number = new Elong(42);
		Assert.Equal(42, number.Value);
		// This value lies outside the int range, so the full 64-bit value must round-trip.
		number.Value = -9000000000L;
		Assert.Equal(-9000000000L, number.Value);
		Assert.Equal(0, new Elong().Value);

		var text = new Estring("マリーとレオーネ, 1");
		Assert.Equal("マリーとレオーネ, 1", text.Value);
		// Reflection reads the private key and the stored encoded form. The test then checks that
		// the key has six digits, that the plain text does not appear in the encoded form, and
		// that L3_Blowfish decodes it back with that key.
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
		target.transform.localPosition = new Vector3(10, 0, 0);
		var look = Make("Look").AddComponent<LookAtBehaviour>();
		look.Target = target.transform;
		GameObject scrollGO = Make("Scroll");
		var sprite = scrollGO.AddComponent<SpriteRenderer>();
		scrollGO.AddComponent<ScrollBehaviour>().uvAnimationRate = new Vector2(0.5f, 0.25f);

		// Worked values after 2 s: a rotation of (0, 45, 10) per second gives y 90 and z 20. A UV
		// rate of (0.5, 0.25) gives an offset of (1, 0.5). A target at (10, 0, 0) gives the
		// look-at a yaw of 90.
		Wait(2f);
		Assert.Equal(90f, rotate.transform.eulerAngles.y, 2);
		Assert.Equal(20f, rotate.transform.eulerAngles.z, 2);
		Assert.Equal(90f, look.transform.eulerAngles.y, 2);
		Assert.Equal(1f, sprite.materials[0].textureOffsets["_MainTex"].x, 2);
		Assert.Equal(0.5f, sprite.materials[0].textureOffsets["_MainTex"].y, 2);
		target.transform.localPosition = new Vector3(0, 0, -10);
		Wait(UnityHost.FrameTime);
		// With the target moved to (0, 0, -10), one frame is enough for the yaw to become 180.
		Assert.Equal(180f, look.transform.eulerAngles.y, 2);

		sprite.enabled = false;
		Wait(1f);
		// While the sprite is disabled the offset stays at 1. One frame after it is enabled again,
		// the offset is 1.5, which is 3 s × 0.5, so the disabled second still counts toward the
		// offset.
		Assert.Equal(1f, sprite.materials[0].textureOffsets["_MainTex"].x, 1);
		sprite.enabled = true;
		Wait(UnityHost.FrameTime);
		Assert.Equal(1.5f, sprite.materials[0].textureOffsets["_MainTex"].x, 1);
	}

	// 押した瞬間（OnMouseDown）のアニメーションを記録する
	class PressProbe : MonoBehaviour
	{
		public string pressed;
		/// <summary>
		/// Tap sends OnMouseDown to components in the order they were added. ButtonAction comes
		/// first, so this records the state it has just set.
		/// </summary>
		void OnMouseDown() { pressed = GetComponent<Animator>().playingState; }
	}

	[Fact]
	public void Job32_ButtonActionPlaysPressAndRelease()
	{
		GameObject button = Make("Button");
		button.AddComponent<ButtonAction>();
		GameObject animated = Make("Animated");
		animated.AddComponent<Animator>();
		animated.AddComponent<ButtonAction>();
		// One frame lets Start run on both objects before they are checked.
		Wait(UnityHost.FrameTime);

		Animator animator = button.GetComponent<Animator>();
		// The plain object had no Animator of its own, so it now has one, with the ButtonAction
		// controller loaded from this path.
		Assert.Equal("Scenes/MainScene/Layout/Title/ButtonAction", animator.runtimeAnimatorController.name);
		var probe = button.AddComponent<PressProbe>();
		Assert.True(UnityHost.Tap(button));
		Assert.Equal("OnPress", probe.pressed);
		Assert.Equal("OnRelease", animator.playingState);

		Assert.Null(animated.GetComponent<Animator>().runtimeAnimatorController);
		// The object that brought its own Animator gets no controller, and Tap returns false,
		// which means it has no enabled collider.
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
		// Pressing peke plays Popup_close and clears the open flag at once. The close-up is
		// expected to be still shown at 0.1 s and hidden by 0.2 s.
		Assert.Equal("Popup_close", animator.playingState);
		Assert.False(PopupAnimationController.extentionOpenFlag);
		Wait(0.1f);
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
		Wait(0.1f);
		Assert.False(Shown(room + "Extention/ExtentionForImaDoor"));

		Tap(room + "doorColider");
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
		// 閉じている途中で開き直しても、閉じる待ちで消えない
		Tap(room + "Extention/ExtentionForImaDoor/peke");
		Tap(room + "doorColider");
		Wait(0.3f);
		Assert.True(Shown(room + "Extention/ExtentionForImaDoor"));
	}

	[Fact]
	public void Job32_GetAllListsEveryDescendantDepthFirst()
	{
		GameObject top = Make("Top");
		// Make puts each object under root first. The lines that follow move them into the tree
		// Top → A → A1, B → B1.
		GameObject a = Make("A"), a1 = Make("A1"), b = Make("B"), b1 = Make("B1");
		a.transform.parent = top.transform;
		a1.transform.parent = a.transform;
		b.transform.parent = top.transform;
		b1.transform.parent = b.transform;
		b.SetActive(false);
		// B is inactive, but B and B1 are still listed, in depth-first order. An object with no
		// children gives an empty list, because the object itself is never included.
		Assert.Equal(new[] { "A", "A1", "B", "B1" }, top.GetAll().Select(g => g.name));
		Assert.Empty(a1.GetAll());
	}
}
