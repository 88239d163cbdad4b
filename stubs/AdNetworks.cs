// Stand-in for the ad networks' SDKs: prints each request. A rewarded video is ready and watched to
// its end at once, unless a test says none is ready.
namespace AdsSDK
{
	public static class AdNetworks
	{
		public static bool videoReady = true;

		public static void Show (object network, string ad) => System.Console.WriteLine ("[ads] " + network + " " + ad);

		public static bool ShowRewardedVideo (object network, System.Action onCompleted)
		{
			Show (network, videoReady ? "rewarded video" : "no rewarded video ready");
			if (videoReady)
				onCompleted ();
			return videoReady;
		}
	}
}
