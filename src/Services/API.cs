/*
 * Sends each game-server call as a JSON POST in a coroutine on one lazily created, parentless API
 * GameObject, then passes the raw response text or the error string to the callbacks. Every call
 * overwrites the remembered request, so RetryAPIRequest resends only the latest one, with the same
 * callbacks.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// ゲームサーバーのAPI。{"api": "名前", "param": "パラメータ"} をPOSTし、結果はメインスレッドで返す
/// （コルーチンは親のないGameObject上で回す。レイアウトルームの下はChangeLayoutで消えるため）
/// </summary>
public class API : MonoBehaviour
{
	private static API runner;

	// リトライ用に最後のリクエストを覚えておく
	private static string lastApiName;
	private static string lastParam;
	private static Action<object> lastSuccess;
	private static Action<object> lastFailure;

	/// <summary>
	/// paramはエスケープ済みのJSON（ダブルクォートの中にそのまま入れる）
	/// </summary>
	public static void APIRequest(string apiName, string param, Action<object> success, Action<object> failure)
	{
		lastApiName = apiName;
		lastParam = param;
		lastSuccess = success;
		lastFailure = failure;

		if (runner == null)
		{
			runner = new GameObject("API").AddComponent<API>();
		}
		// Several requests can run at once on the same runner.
		runner.StartCoroutine(Request(apiName, param, success, failure));
	}

	/// <summary>
	/// 最後のリクエストをもう一度送る（Popup_ServerErrorのリトライ）
	/// </summary>
	public static void RetryAPIRequest()
	{
		APIRequest(lastApiName, lastParam, lastSuccess, lastFailure);
	}

	private static IEnumerator Request(string apiName, string param, Action<object> success, Action<object> failure)
	{
		// 送り先は設定GAME_SERVER_URL
		string body = "{\"api\": \"" + apiName + "\", \"param\": \"" + param + "\"}";
		WWW www = new WWW(Environment.GetEnvironmentVariable("GAME_SERVER_URL"), Encoding.UTF8.GetBytes(body));
		yield return www;

		// A failed request shows the server-error popup before failure runs; otherwise the text
		// goes to success unparsed.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("API " + apiName + " 通信エラー " + www.error);
			Popup_ServerError.View();
			failure(www.error);
			yield break;
		}

		success(www.text);
	}
}
