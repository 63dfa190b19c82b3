/*
 * Buys a gentleman stone through Store.Billing and asks the game server to credit it by purchase
 * token. The purchase is consumed only after the reply parses into a stone count, so an
 * unconfirmed purchase stays for RetryConsumeAndPointUp. That retry works through the unconsumed
 * list one purchase at a time and calls done when the list is empty or at the first failure.
 */
using System;
using System.Collections.Generic;
using Store;
using UnityEngine;

/// <summary>
/// 紳士の石（課金）。購入 → サーバーで石を付与 → 消費
/// </summary>
public static class GentlmanStone
{
	public enum KakinID
	{
		HintComplete,
	}

	/// <summary>
	/// 持っている石の数（サーバーの値）
	/// </summary>
	public static int stoneCount = 0;

	public static void BuyStone(KakinID id, Action success, Action failure)
	{
		Billing.Buy(id.ToString(),
			purchase => PointUp(purchase, success, failure),
			reason =>
			{
				Debug.Log("課金されませんでした " + reason);
				failure();
			});
	}

	/// <summary>
	/// 支払い済みで付与・消費が済んでいない購入を付与し直す
	/// </summary>
	public static void RetryConsumeAndPointUp(Action done)
	{
		PointUpNext(Billing.GetUnconsumedPurchases(), done);
	}

	private static void PointUpNext(List<Billing.Purchase> purchases, Action done)
	{
		if (purchases.Count == 0)
		{
			done();
			return;
		}
		Billing.Purchase purchase = purchases[0];
		purchases.RemoveAt(0);
		PointUp(purchase, () => PointUpNext(purchases, done), done);
	}

	// サーバーに石を付与してもらい（購入トークンごとに1回）、付与されたら消費する
	private static void PointUp(Billing.Purchase purchase, Action success, Action failure)
	{
		UserId.GetAuthId(() =>
		{
			// Quotes are backslash-escaped so the object can sit inside API's quoted param string.
			string param = "{\\\"uniqueKey\\\":\\\"" + UserId.uniqueId + "\\\",\\\"purchaseToken\\\":\\\"" + purchase.purchaseToken + "\\\"}";
			API.APIRequest("buyStone", param,
				o =>
				{
					try
					{
						Dictionary<string, object> data = MiniJSON.Json.Deserialize((string)o) as Dictionary<string, object>;
						stoneCount = Int32.Parse((string)data["gentlemanStoneCount"]);
					}
					catch (Exception e)
					{
						Debug.Log("石の付与を確認できません " + e.Message);
						failure();
						return;
					}
					Billing.Consume(purchase);
					success();
				},
				o => failure());
		});
	}
}
