using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// ゲームサーバーのAPI。{"api": "名前", "param": "パラメータ"} をPOSTし、結果はメインスレッドで返す
/// （コルーチンは親のないGameObject上で回す。レイアウトルームの下はChangeLayoutで消えるため）
/// </summary>
public class API : MonoBehaviour
{
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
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
		runner.StartCoroutine(Request(apiName, param, success, failure));
	}

	/// <summary>
	/// 最後のリクエストをもう一度送る（Popup_ServerErrorのリトライ）
	/// </summary>
	public static void RetryAPIRequest()
	{
		if (lastApiName == null)
		{
			return;
		}
		APIRequest(lastApiName, lastParam, lastSuccess, lastFailure);
	}

	private static IEnumerator Request(string apiName, string param, Action<object> success, Action<object> failure)
	{
		string body = "{\"api\": \"" + apiName + "\", \"param\": \"" + param + "\"}";
		Task<string> task = Post(body);
		yield return null;
		// シミュレーション時間のフレームは通信を待たずに進むので、次のフレームで答えを待ち切る
		try
		{
			task.Wait();
		}
		catch (AggregateException)
		{
		}

		if (task.Status != TaskStatus.RanToCompletion)
		{
			string error = task.Exception != null ? task.Exception.GetBaseException().Message : "canceled";
			Debug.Log("API " + apiName + " failed: " + error);
			Popup_ServerError.View();
			if (failure != null)
			{
				failure(error);
			}
			yield break;
		}

		if (success != null)
		{
			success(task.Result);
		}
	}

	private static async Task<string> Post(string body)
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			throw new InvalidOperationException("GAME_SERVER_URL is not set");
		}
		using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
		using (HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false))
		{
			string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
			{
				throw new HttpRequestException((int)response.StatusCode + " " + text);
			}
			return text;
		}
	}
}
