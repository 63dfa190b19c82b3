// Stand-in for the ad network's SDK (in-process): a banner that is shown or hidden, and a rewarded
// movie that finishes at once. A test may set MovieAvailable = false ("no movie available").
using System;

namespace Store
{
	public static class Ads
	{
		public static bool BannerShown { get; private set; }

		/// <summary>Set by tests only: false = no movie available.</summary>
		public static bool MovieAvailable = true;

		public static void ShowBanner()
		{
			BannerShown = true;
		}

		public static void HideBanner()
		{
			BannerShown = false;
		}

		public static bool IsMovieReady()
		{
			return MovieAvailable;
		}

		/// <summary>Plays the rewarded movie; finished(true) when it was watched to the end.</summary>
		public static void ShowRewardedMovie(Action<bool> finished)
		{
			finished(MovieAvailable);
		}
	}
}
