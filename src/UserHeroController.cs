/*
 * Holds the per-vehicle stats and unlock rules in arrays read by the same index, and stores each
 * unlock as "_userHeroUnlocked" plus the index. Vehicle 0 counts as unlocked without any stored
 * pref. Unlocking either spends UIManager.PlayerCash or checks UIManager.UnlockedLevelNumber.
 */
using UnityEngine;

public enum HeroUnlockCriteria
{
	PriceBased,LevelBased
}

public class UserHeroController : MonoBehaviour {

	/// <summary>
	/// One entry per vehicle, in the order of the UserHeroes children.
	/// </summary>
	[SerializeField]
	private UserHeroStats[] userHeroStats;

	[SerializeField]
	private HeroUnlockCriteria[] unlockCriteria;

	[SerializeField]
	private int[] unlockLevels;

	private static UserHeroController _instance;

	public static UserHeroController SharedInstance{
		get{ return _instance; }
	}

	void Awake(){
		_instance = this;
	}

	public UserHeroStats GetUserStats(int index)
	{
		return userHeroStats [index];
	}

	public bool IsUserHeroUnlocked(int index)
	{
		return index == 0 || PlayerPrefs.GetInt ("_userHeroUnlocked" + index, 0) == 1;
	}

	/// <summary>
	/// The out parameter is set before any check, so a caller can tell why false came back. A
	/// vehicle that is already unlocked returns true without charging. For example, vehicle 1 costs
	/// 1000: with 500 cash it returns false and leaves the cash alone; with 1000 the cash drops to
	/// 0 and the pref is saved. Vehicle 2 unlocks once UnlockedLevelNumber reaches 5, because 5 is
	/// not less than 5.
	/// </summary>
	public bool UnlockUserHero(int index,out HeroUnlockCriteria criteria)
	{
		criteria = unlockCriteria [index];
		if (IsUserHeroUnlocked (index)) {
			return true;
		}
		UIManager ui = UIManager.SharedInstance;
		if (criteria == HeroUnlockCriteria.PriceBased) {
			if (ui.PlayerCash < userHeroStats [index].price) {
				return false;
			}
			ui.PlayerCash -= userHeroStats [index].price;
		} else if (ui.UnlockedLevelNumber < unlockLevels [index]) {
			return false;
		}
		PlayerPrefs.SetInt ("_userHeroUnlocked" + index, 1);
		return true;
	}
}
