// Stand-in for the store's in-app billing SDK (in-process). Every purchase is answered UNPAID;
// only a test's own call (Billing.AnswerPaid = true) makes it answer paid. A paid purchase stays
// "unconsumed" until the game consumes it, as the store keeps it.
using System;
using System.Collections.Generic;

namespace Store
{
	public static class Billing
	{
		public class Purchase
		{
			public string productId;
			public string purchaseToken;
		}

		/// <summary>Set by tests only: purchases are answered paid.</summary>
		public static bool AnswerPaid = false;

		private static readonly List<Purchase> unconsumed = new List<Purchase>();

		/// <summary>Buys productId: paid(purchase) or unpaid(reason), at once.</summary>
		public static void Buy(string productId, Action<Purchase> paid, Action<string> unpaid)
		{
			if (!AnswerPaid)
			{
				unpaid("USER_CANCELED");
				return;
			}
			var purchase = new Purchase { productId = productId, purchaseToken = Guid.NewGuid().ToString() };
			unconsumed.Add(purchase);
			paid(purchase);
		}

		/// <summary>Paid purchases not consumed yet.</summary>
		public static List<Purchase> GetUnconsumedPurchases()
		{
			return new List<Purchase>(unconsumed);
		}

		public static void Consume(Purchase purchase)
		{
			unconsumed.Remove(purchase);
		}
	}
}
