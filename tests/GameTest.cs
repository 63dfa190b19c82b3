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
		foreach (Type type in typeof(L3_LayoutRoot).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			// TypeInitializer.Invoke は一度走った静的コンストラクターを走らせ直さないので、本体を直接呼ぶ
			if (type.TypeInitializer == null) continue;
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
		UnityEngine.Object.Destroy(root);
		ResetStatics();
		Start();
	}

	protected static void Wait(float seconds) { UnityHost.Advance(seconds); }

	// パスの子をたどる（Transform.Find と違い、ないものは作らない）
	protected GameObject Obj(string path)
	{
		Transform tf = root.transform;
		foreach (string name in path.Split('/')) tf = tf?.Cast<Transform>().FirstOrDefault(c => c.name == name);
		return tf?.gameObject;
	}

	protected void Tap(string path)
	{
		Assert.True(UnityHost.Tap(Obj(path)), "tap " + path);
		Wait(UnityHost.FrameTime);
	}

	protected bool Shown(string path) { GameObject go = Obj(path); return go != null && go.activeInHierarchy; }

	protected string Text(string path) { return Obj(path).GetComponents<TextMeshPro>().Single().text; }

	public void Dispose() { UnityEngine.Object.Destroy(root); }
}
