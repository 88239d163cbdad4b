/*
 * Checks rewarded videos, more games, the Like Us link, the No Ads purchase and restore, and the
 * rating prompt against the printed output.
 */
using AdsSDK;
using Store;
using Xunit;

public class ShopTests : SceneTest
{
	[Fact]
	public void EarnCashAddsTheRewardWhenAVideoIsReady ()
	{
		// The UnityAds reward of 500 reaches the cash text. With no video ready, the call returns
		// false and the cash stays at 500.
		Assert.Matches ("UnityAds rewarded video\n(.*\n)*    Cash: \\$500", Click ("Earn Cash"));
		AdNetworks.videoReady = false;
		Assert.False (AdsManager.SharedInstance.ShowRewardedVideo ());
		Assert.Contains ("Cash: $500", Click ("Earn Cash"));
	}

	[Fact]
	public void MoreGamesAndLikeUs ()
	{
		Assert.Contains ("AppLovin more games", Click ("More Games"));
		Assert.Contains ("[url] https://www.facebook.com/examplestudio/", Click ("Like Us"));
	}

	[Fact]
	public void NoAdsStopsBannersAndInterstitialsOnlyOnceBought ()
	{
		// Nothing is bought yet, so the purchase fails, the restore owns nothing, and
		// interstitials still show.
		Assert.Contains ("owned: nothing", Click ("No Ads", "Restore"));
		Assert.Contains ("interstitial", Click ("Play", "Back"));
		AppStore.bought.Add ("no_ads");
		Assert.Contains ("banner hidden", Click ("No Ads"));
		// A restart keeps PlayerPrefs, so after the purchase no ad line appears at all. Restore
		// grants No Ads again and hides the banner again.
		StartGame ();
		Assert.DoesNotContain ("[ads]", Click ("Play"));
		Assert.Contains ("banner hidden", Click ("Back", "Restore"));
	}

	[Fact]
	public void RateUsPromptsFromTheMenuAndAtTheSecondLevelClearUntilRated ()
	{
		// The popup buttons are found by their label text.
		Assert.Contains ("Left: Later\n    Right: Rate Now", Click ("Rate Us"));
		Assert.DoesNotContain ("Popup", Click ("Later"));
		Click ("Play", "Select", "Play", "ShowLevelClear", "Next Level");
		// At the second level clear, the rating popup replaces the interstitial. Rate Now opens
		// the market link and closes the popup.
		Assert.Matches ("(?s)^(?!.*interstitial).*Title: Rate Us", Click ("ShowLevelClear"));
		Assert.Matches ("(?s)market:(?!.*Popup)", Click ("Rate Now"));
		// Once the game is rated, a matching counter no longer prompts, so the interstitial
		// returns.
		RateUs.SharedInstance.GamePlayNumber = 1;
		Assert.Contains ("at LevelClear", Click ("Next Level", "ShowLevelClear"));
	}
}
