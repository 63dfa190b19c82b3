/*
 * Passes banner calls to Store.Ads. The rewarded movie shows a popup if none is ready, and grants
 * one hint coin plus a popup only when viewing finished.
 */
using Store;

/// <summary>
/// 広告（バナーと動画リワード）
/// </summary>
public static class AdController
{
	public static void ShowBanner()
	{
		Ads.ShowBanner();
	}

	public static void HideBanner()
	{
		Ads.HideBanner();
	}

	/// <summary>
	/// 動画を最後まで見たらヒントコインを1枚付与
	/// </summary>
	public static void ShowMovieAd()
	{
		if (!Ads.IsMovieReady())
		{
			Popup_NotEnableWatchMovie.View();
			return;
		}
		Ads.ShowRewardedMovie(finished =>
		{
			if (!finished)
			{
				return;
			}
			CoinModel.UserGetCoin(1);
			Popup_GetCoin.View();
		});
	}
}
