// Stand-in for the rest of the Unity engine the scripts touch: values (Vector2, Vector3, Color), components that
// only hold their values (no renderer, no audio device, no animation), Debug, Application, Random, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static Vector3 Repeat360(Vector3 v) { return new Vector3(Repeat(v.x), Repeat(v.y), Repeat(v.z)); }
		static float Repeat(float angle) { return ((angle % 360f) + 360f) % 360f; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	internal static class Mathf
	{
		internal const float Rad2Deg = 57.29578f;
		internal static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		internal static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Can return min but never max, unlike Unity's float Range, which includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		// Unity のコンソールの代わりに標準エラーへ
		public static void Log(object message) { Console.Error.WriteLine(message); }
		internal static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Always Android, unlike Unity, which reports the actual platform; iOS-only objects passed
		/// to MonoPlatformObject are therefore always hidden.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string identifier { get { return Environment.GetEnvironmentVariable("APPLICATION_IDENTIFIER") ?? "com.example.escapegame"; } }
		// 開くはずの URL を書き出す（ブラウザはない）
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// 端末の保存領域の代わりに、設定 PLAYERPREFS_PATH（既定はプログラムの隣）の JSON ファイルへ保存する
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedPath;

		static Dictionary<string, string> Values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.prefs.json");
				if (values == null || path != loadedPath)
				{
					loadedPath = path;
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		static void Save() { File.WriteAllText(loadedPath, JsonSerializer.Serialize(values)); }

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			// Writes the file on every set, unlike Unity, which writes to disk on PlayerPrefs.Save
			// or on quit.
			Save();
		}

		/// <summary>
		/// A value stored with SetString that is not a number makes int.Parse throw here, unlike
		/// Unity's GetInt, which returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class RuntimeAnimatorController : Object { }

	public class Material : Object
	{
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials { get; } = new[] { new Material() };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string playingState;
		public void Play(string stateName) { playingState = stateName; }
	}

	// 音は鳴らさず、何をどう鳴らしているかだけ持つ
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying { get; private set; }
		// 空の音は長さがないので、ループ再生だけが鳴り続ける
		public void Play() { isPlaying = clip != null && loop; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		// 描画するカメラはない
		public static Camera current { get { return null; } }
	}
}

namespace UnityEngine.UI
{
	// スクリプトは using するだけ
	internal static class Imported { }
}

namespace TMPro
{
	// Stand-in for TextMesh Pro's 3D text component: it holds its text.
	public class TextMeshPro : UnityEngine.Component
	{
		public string text = "";
	}
}
