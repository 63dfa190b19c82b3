using UnityEngine;

/// <summary>
/// ログ出力
/// </summary>
public static class L3_Debug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
