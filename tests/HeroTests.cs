/*
 * Drives the vehicle-selection menu through clicks and checks the printed tree. It covers Next and
 * Previous wrapping around, Select being disabled on a locked vehicle, and unlocking by cash, by a
 * rewarded video or by level.
 */
using Xunit;

public class HeroTests : SceneTest
{
	/// <summary>
	/// This is the tail of the selection menu once a vehicle is unlocked: Select is no longer
	/// marked disabled, and Unlock is gone.
	/// </summary>
	const string Unlocked = "    Select\n    Back\n";

	[Fact]
	public void NextAndPreviousWrapAndALockedVehicleIsNotChosen ()
	{
		// Play then Next lands on vehicle 1, which is locked and priced $1,000. Its stat bars show
		// its fill values.
		Assert.Contains ("Select (disabled)\n    Unlock\n    Back\n    Speed: 0.6\n    Engine: 0.9\n    Steer: 0.3\n    Price: $1,000", Click ("Play", "Next"));
		Assert.False (Scene.Click ("Select"));
		// From vehicle 1, two presses of Next pass the last vehicle and wrap back to Jeep.
		// Previous from there wraps to Racer.
		Assert.Contains ("  Jeep\n", Click ("Next", "Next"));
		Assert.Contains ("  Racer\n", Click ("Previous"));
		// Browsing alone never changes the chosen vehicle, which stays 0.
		Assert.Equal (0, UI.CurrentSelectedHero);
	}

	[Fact]
	public void UnlockTakesThePriceOrOffersAVideoForCash ()
	{
		Assert.Contains ("Out of Cash!", Click ("Play", "Next", "Unlock"));
		Assert.DoesNotContain ("Popup", Click ("Cancel"));
		AdsSDK.AdNetworks.videoReady = false;
		Assert.Contains ("Popup", Click ("Unlock", "Watch Video"));
		AdsSDK.AdNetworks.videoReady = true;
		// With videos ready, each Watch Video adds 500 and closes the popup, so two of them reach
		// the 1000 price.
		Assert.DoesNotContain ("Popup", Click ("Watch Video", "Unlock", "Watch Video"));
		Assert.Contains (Unlocked, Click ("Unlock"));
		// The unlock spends all 1000.
		Assert.Equal (0, UI.PlayerCash);
		Assert.Equal (1, UI.CurrentSelectedHero);
	}

	[Fact]
	public void ALevelBasedVehicleUnlocksAtItsLevel ()
	{
		// Previous from vehicle 0 reaches Racer, which is level-based at 5.
		Assert.Contains ("Level Based Error", Click ("Play", "Previous", "Unlock"));
		UI.UnlockedLevelNumber = 5;
		Assert.Contains (Unlocked, Click ("Unlock"));
	}
}
