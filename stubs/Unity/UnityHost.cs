// Stand-in for the Unity player loop: what the host (Unity itself) does each frame, on simulated time.
// The player stand-in and the tests drive the game through these two hooks only: advance time, tap an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class UnityHost
	{
		public const float FrameTime = 1f / 60f;

		// seconds 秒ぶんフレームを進める
		public static void Advance(float seconds)
		{
			// The time is rounded to whole frames, and at least one frame always runs. For
			// example, 0.3 s gives 18 frames and 0.001 s gives 1.
			for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i < n; i++) Scene.Frame();
		}

		// 指の下のオブジェクトへ OnMouseDown・OnMouseUp・OnMouseUpAsButton を送る（有効なコライダーがあるときだけ）
		public static bool Tap(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !go.GetComponents<Collider>().Any(c => c.enabled)) return false;
			foreach (string message in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
			{
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				{
					if (go == null) return true;
					if (b.enabled && !b.destroyed) b.Message(message);
				}
			}
			return true;
		}
	}

	internal static class Scene
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;

		internal static void Frame()
		{
			frame++;
			// deltaTime is a fixed 1/60 s in every frame, while in Unity it is the measured length
			// of the last frame.
			Time.deltaTime = UnityHost.FrameTime;
			Time.time += UnityHost.FrameTime;
			List<Behaviour> live = Live();
			foreach (Behaviour b in live)
			{
				if (!b.started && Running(b))
				{
					b.started = true;
					b.Message("Start");
				}
			}
			foreach (Behaviour b in live) if (b.started && Running(b)) b.Message("Update");
			foreach (Coroutine co in coroutines.ToList()) if (co.startFrame < frame) co.Resume();
			coroutines.RemoveAll(co => co.done);
			foreach (Behaviour b in Live()) if (b.started && Running(b)) b.Message("LateUpdate");
		}

		static bool Running(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<Behaviour> Live()
		{
			var list = new List<Behaviour>();
			foreach (GameObject root in roots.ToList()) if (root.activeInHierarchy) Collect(root, list);
			return list;
		}

		static void Collect(GameObject go, List<Behaviour> list)
		{
			list.AddRange(go.components.OfType<Behaviour>());
			foreach (Transform child in go.transform.children) if (child.gameObject.activeSelf) Collect(child.gameObject, list);
		}

		internal static void StopCoroutines(Behaviour b)
		{
			foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// コルーチン：最初の yield まではすぐ走り、null は次のフレーム、WaitForSeconds はシミュレーション時間で待つ、WWW は次のフレームで答えまで待つ
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		internal int startFrame;
		readonly IEnumerator routine;
		float waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Resume()
		{
			if (done || owner == null) { done = true; return; }
			if (Time.time + 1e-4f < waitUntil) return;
			if (routine.Current is WWW www) www.Wait();
			Step();
		}

		internal void Step()
		{
			startFrame = Scene.frame;
			waitUntil = 0;
			try
			{
				done = !routine.MoveNext() || owner == null;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				done = true;
			}
			if (!done && routine.Current is WaitForSeconds wait) waitUntil = Time.time + wait.seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		internal static float time;
	}
}
