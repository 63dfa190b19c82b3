// Stand-in for the Unity player (the host): builds the game's one-object scene, starts the game server stand-in,
// runs frames and reads typed commands:
//   tap PATH       tap the object at PATH under the layout root (e.g. Layout_Title(Clone)/Start1)
//   wait SECONDS   let SECONDS of simulated time pass
//   screen         every object under the layout root: path, shown or hidden, text, sprite, whether it takes taps
//   quit
using System;
using System.Globalization;
using System.Linq;
using GameServerStub;
using TMPro;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameServer server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			server = new GameServer();
			server.Start(GameServer.FreePort());
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		}
		var root = new GameObject("LayoutRoot");
		root.AddComponent<L3_LayoutRoot>();
		UnityHost.Advance(UnityHost.FrameTime);
		Console.WriteLine("ready");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "tap":
					GameObject target = FindUnder(root.transform, argument);
					if (target == null) Console.WriteLine("no object " + argument);
					else if (!UnityHost.Tap(target)) Console.WriteLine("not tappable " + argument);
					UnityHost.Advance(UnityHost.FrameTime);
					break;
				case "wait":
					UnityHost.Advance(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "screen":
					foreach (Transform child in root.transform) Print(child, child.name);
					break;
				case "quit":
					server?.Stop();
					return;
				case "":
					break;
				default:
					Console.WriteLine("commands: tap PATH, wait SECONDS, screen, quit");
					break;
			}
		}
		server?.Stop();
	}

	// 名前で子をたどる（Transform.Find と違い、ないものは作らない）
	static GameObject FindUnder(Transform parent, string path)
	{
		foreach (string name in path.Split('/'))
		{
			parent = parent?.Cast<Transform>().FirstOrDefault(c => c.name == name);
		}
		return parent?.gameObject;
	}

	static void Print(Transform tf, string path)
	{
		GameObject go = tf.gameObject;
		string line = path + (go.activeInHierarchy ? "" : "  (hidden)");
		string text = go.GetComponents<TextMeshPro>().Select(t => t.text).Concat(go.GetComponents<TextMesh>().Select(t => t.text)).FirstOrDefault();
		if (!string.IsNullOrEmpty(text)) line += "  text=\"" + text.Replace("\n", "\\n") + "\"";
		Sprite sprite = go.GetComponents<SpriteRenderer>().Select(s => s.sprite).FirstOrDefault();
		if (sprite != null) line += "  sprite=" + sprite.name;
		if (go.activeInHierarchy && go.GetComponents<Collider>().Any(c => c.enabled)) line += "  [tap]";
		Console.WriteLine(line);
		foreach (Transform child in tf) Print(child, path + "/" + child.name);
	}
}
