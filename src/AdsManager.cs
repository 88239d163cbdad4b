/*
 * Sends each kind of ad to the provider configured for it through AdNetworks. Banners and
 * interstitials are skipped once the "_noAds" pref is 1, while more-games and rewarded videos are
 * never gated. SharedInstance is set in Awake, so it is null until the managers object has been
 * activated.
 */
using UnityEngine;
using AdsSDK;

public enum Location
{
	PlayNext,Back,Paused,LevelClear,LevelFailed,MainMenu
}

public class AdsManager : MonoBehaviour {

	[SerializeField]
	private AdsProvider bannerProvider,interstitialProvider,rewardedVideoProvider,moreGamesProvider;

	[SerializeField]
	private int rewardedVideoCash;

	public System.Action<int> OnRewardedVideoCompleted;

	private static AdsManager _instance;

	public static AdsManager SharedInstance{
		get{ return _instance; }
	}

	/// <summary>
	/// Read from PlayerPrefs on every call, so RemoveAds takes effect on the very next ShowBanner
	/// or ShowAds.
	/// </summary>
	bool NoAds{
		get{ return PlayerPrefs.GetInt ("_noAds", 0) == 1; }
	}

	void Awake(){
		_instance = this;
	}

	public void ShowBanner()
	{
		if (!NoAds)
			AdNetworks.Show (bannerProvider, "banner");
	}

	public void RemoveAds()
	{
		PlayerPrefs.SetInt ("_noAds", 1);
		AdNetworks.Show (bannerProvider, "banner hidden");
	}

	public void ShowAds(Location location)
	{
		if (!NoAds)
			AdNetworks.Show (interstitialProvider, "interstitial at " + location);
	}

	public void ShowMoreGames()
	{
		AdNetworks.Show (moreGamesProvider, "more games");
	}

	public bool ShowRewardedVideo()
	{
		// The reward is passed on only if the SDK calls back on completion, and it is dropped when
		// nothing is subscribed; the return value is the SDK's own answer.
		return AdNetworks.ShowRewardedVideo (rewardedVideoProvider, delegate {
			if (OnRewardedVideoCompleted != null) {
				OnRewardedVideoCompleted (rewardedVideoCash);
			}
		});
	}
}
