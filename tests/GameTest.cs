using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using GameServerStub;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 各テストは消したセーブデータと、起動し直したのと同じ static 状態から始まる
public abstract class GameTest : IDisposable
{
	protected const string Game = "Layout_Game(Clone)/";
	protected const string Rooms = Game + "RoomParent/";
	protected const string Story = "Story(Clone)/";
	/// <summary>
	/// One server serves every test. Its static initializer sets the prefs path before the
	/// constructor touches PlayerPrefs, and the new GUID keeps each run's file apart.
	/// </summary>
	protected static readonly GameServer Server = StartServer();
	protected GameObject root;

	static GameServer StartServer()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "escapegame-" + Guid.NewGuid() + ".prefs.json"));
		var server = new GameServer();
		server.Start(GameServer.FreePort());
		return server;
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
		PlayerPrefs.DeleteAll();
		ResetStatics();
	}

	// ゲームを終了して起動し直したときと同じく、ゲームのクラスの static 変数を初期値に戻す
	protected static void ResetStatics()
	{
		// Open generic types are skipped, since their fields cannot be set without type arguments.
		foreach (Type type in typeof(L3_LayoutRoot).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Constants and readonly fields are kept. Every other static goes to its type's
				// default before the static constructor runs again.
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			// TypeInitializer.Invoke は一度走った静的コンストラクターを走らせ直さないので、本体を直接呼ぶ
			if (type.TypeInitializer == null) continue;
			// The last argument, skipVisibility, lets this method call the private type
			// initializer.
			var cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = cctor.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			cctor.Invoke(null, null);
		}
	}

	// プレイヤーと同じく、L3_LayoutRoot を持つ一つのオブジェクトのシーンを作る
	protected void Start()
	{
		root = new GameObject("LayoutRoot");
		root.AddComponent<L3_LayoutRoot>();
		Wait(UnityHost.FrameTime);
	}

	protected void Restart()
	{
		// Destroying root and resetting statics stands for quitting the game, while the saved
		// prefs are kept.
		UnityEngine.Object.Destroy(root);
		ResetStatics();
		Start();
	}

	protected static void Wait(float seconds) { UnityHost.Advance(seconds); }

	// パスの子をたどる（Transform.Find と違い、ないものは作らない）
	protected GameObject Obj(string path)
	{
		Transform tf = root.transform;
		// A missing name makes tf null for the rest of the path, so Obj returns null instead of
		// throwing.
		foreach (string name in path.Split('/')) tf = tf?.Cast<Transform>().FirstOrDefault(c => c.name == name);
		return tf?.gameObject;
	}

	protected void Tap(string path)
	{
		Assert.True(UnityHost.Tap(Obj(path)), "tap " + path);
		// One frame after each tap lets Update and the coroutines react before the test checks.
		Wait(UnityHost.FrameTime);
	}

	protected bool Shown(string path) { GameObject go = Obj(path); return go != null && go.activeInHierarchy; }

	/// <summary>
	/// Single fails the test unless the object has exactly one TextMeshPro.
	/// </summary>
	protected string Text(string path) { return Obj(path).GetComponents<TextMeshPro>().Single().text; }

	protected string Sprite(string path) { return Obj(path).GetComponent<SpriteRenderer>().sprite.name; }

	protected float Alpha(string path) { return Obj(path).GetComponent<SpriteRenderer>().color.a; }

	protected static string[] Children(GameObject go) { return go.transform.Cast<Transform>().Select(t => t.name).ToArray(); }

	protected static AudioSource Bgm() { return (AudioSource)typeof(L3_Sound).GetField("bgmSource", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	// タップで Console に書かれたもの（OpenURL など）を返す
	protected string Tapped(string path)
	{
		TextWriter before = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Console is restored even when the tap assertion fails.
		try { Tap(path); }
		finally { Console.SetOut(before); }
		return output.ToString().Trim();
	}

	// タイトルの「続きから」でゲームに入る
	protected void TapContinue()
	{
		Tap("Layout_Title(Clone)/Continue");
		Wait(1);
	}

	// 保存した部屋とバッグで起動して「続きから」で入り、部屋のパスを返す
	protected string Continue(string room, params string[] items)
	{
		UserData.SetRoomName(room);
		// Slots are filled from 0 in order, and an empty string leaves that slot empty.
		for (int i = 0; i < items.Length; i++) UserData.SetItemBagItem(i, items[i]);
		Start();
		TapContinue();
		return Rooms + room + "(Clone)/";
	}

	// Story1 を見終えたセーブで、続きから玄関に入る
	protected void ContinueAtEntry()
	{
		FlagModel.SetFlag(FlagModel.Key.Story1, true);
		Continue("");
	}

	// 会話をタップで最後まで送る
	protected virtual void Talk()
	{
		while (Shown(Game + "EscapeGameManager/EventClickTarget")) Tap(Game + "EscapeGameManager/EventClickTarget");
	}

	protected string Line() { return Text(Game + "TapText/TextDetail"); }

	protected void Taps(string path, int count)
	{
		for (int i = 0; i < count; i++) Tap(path);
	}

	protected void Bag(int slot) { Tap(Game + "ItemBag/Coliders/item" + slot); }

	// バッグの品を選んで、path に使う
	protected void Use(int slot, string path)
	{
		Bag(slot);
		Tap(path);
	}

	// 物語の打ち込み中の行を一度のタップで全部出し、次のタップで次の行へ
	protected void NextLines(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Tap(Story + "ClickTarget");
			Tap(Story + "ClickTarget");
		}
	}

	public void Dispose() { UnityEngine.Object.Destroy(root); }
}
