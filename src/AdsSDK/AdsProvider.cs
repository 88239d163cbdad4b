/*
 * Names six ad networks as enum values in the AdsSDK namespace.
 */
namespace AdsSDK
{
	public enum AdsProvider
	{
		Admob,Chartboost,UnityAds,AppLovin,AdColony,Leadbolt

	}
}
