/*
 * Builds outside links: the Google Play page for the app identifier, and a contact form address
 * from CONTACT_URL or a fixed default, with the escaped unique user id appended as uid.
 */
using System;
using UnityEngine;

/// <summary>
/// 外部ページのURL
/// </summary>
public static class URL
{
	/// <summary>
	/// このアプリのストアページ
	/// </summary>
	public static string GetStoreURL()
	{
		return "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	/// <summary>
	/// お問い合わせフォーム（ユーザーIDつき）。アドレスは設定CONTACT_URL
	/// </summary>
	public static string GetContactURL()
	{
		string url = Environment.GetEnvironmentVariable("CONTACT_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "https://example.com/contact";
		}
		return url + "?uid=" + Uri.EscapeDataString(UserId.uniqueId);
	}
}
