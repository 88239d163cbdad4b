/*
 * Keeps one persistent UI controller alive across scene loads. It switches menu panels, stores the
 * selected hero, cash and unlocked level in PlayerPrefs, and loads scenes asynchronously behind a
 * loading panel. Button handlers play a click sound, toggle panels and often request an
 * interstitial at a named Location through AdsManager. Pausing sets Time.timeScale to 0, and
 * resume, restart, main menu and play-next set it back to 1. The first instance to run Awake
 * becomes SharedInstance and later copies destroy themselves, so other scripts should reach it
 * through SharedInstance once Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

	[SerializeField]
	private GameObject mainMenu,userHeroSelectionMenu,levelsMenu,gamePausedMenu,levelClearMenu,levelFailedMenu,gamePlayMenu;

	[SerializeField]
	private GameObject loadingPanel;

	[SerializeField]
	private Text playerCashText;

	[SerializeField]
	private int numberOfLevels;

	[SerializeField]
	private GameObject levelPrefab;

	[SerializeField]
	private Transform levelsParent;

	/// <summary>
	/// Instance
	/// </summary>
	private static UIManager _instance;

	/// <summary>
	/// Gets the shared instance.
	/// </summary>
	/// <value>The shared instance.</value>
	public static UIManager SharedInstance{
		get{ return _instance; }	
	}

	public int CurrentSelectedHero
	{
		// Returns 0 when the key has never been saved.
		get{ return PlayerPrefs.GetInt ("_selectedUserHero", 0); }
		set{ PlayerPrefs.SetInt ("_selectedUserHero", value); }
	}

	public int PlayerCash
	{ get{ return PlayerPrefs.GetInt ("_cash", 0); }
		set{ 
			// Every write is persisted at once and refreshes the label; "{0:C0}" gives currency
			// with no decimals in the current culture, e.g. 1500 becomes "$1,500" under en-US.
			PlayerPrefs.SetInt ("_cash",value);
			if (playerCashText != null) {
				playerCashText.text = string.Format ("{0:C0}", value);
			}
		}
	}

	public int UnlockedLevelNumber
	{ get{ return PlayerPrefs.GetInt ("_lvlUnlocked", 1); }
		set{ PlayerPrefs.SetInt ("_lvlUnlocked", value); }
	}

	/// <summary>
	/// Held in memory only, so it starts at 0 each time the app runs.
	/// </summary>
	public int CurrentSelectedLevel{ get; set; }


	void Awake(){
		if (_instance == null) {
			_instance = this;
			// Surviving scene loads keeps the panels and running coroutines alive; a copy created
			// when the UI scene is loaded again is removed immediately, so its Start never runs
			// and SharedInstance keeps pointing at the first.
			DontDestroyOnLoad (this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		mainMenu.SetActive (true);
		levelsMenu.SetActive (false);
		userHeroSelectionMenu.SetActive (false);
		gamePausedMenu.SetActive (false);
		levelClearMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		gamePlayMenu.SetActive (false);
		loadingPanel.SetActive (false);
		// Writes the label directly instead of going through the PlayerCash setter, which would
		// also rewrite the stored value.
		playerCashText.text = string.Format ("{0:C0}", PlayerCash);

		AudioManager.SharedInstance.PlayMenuBGSound ();

		AdsManager.SharedInstance.ShowBanner ();
	}



	/// <summary>
	/// OnSceneLoaded runs only after the load finishes and the loading panel is hidden.
	/// </summary>
	public void LoadSceneAsync(string sceneName,System.Action OnSceneLoaded = null)
	{
		StartCoroutine (SceneLoader (sceneName, OnSceneLoaded));
	}

	public void LoadSceneAsync(int sceneBuildIndex,System.Action OnSceneLoaded = null)
	{
		StartCoroutine (SceneLoader (sceneBuildIndex, OnSceneLoaded));
	}


	public void ShowLoadingPanel()
	{
		loadingPanel.SetActive (true);
	}

	public void HideLoadingPanel()
	{
		loadingPanel.SetActive (false);
	}

	public void ShowLevelFailed()
	{
		// The guard makes repeated calls play the sound and request the ad only once while the
		// panel stays open.
		if (!levelFailedMenu.activeSelf) {
			AudioManager.SharedInstance.PlayGameOverSound ();
			levelFailedMenu.SetActive (true);
			AdsManager.SharedInstance.ShowAds (Location.LevelFailed);
		}
	}

	public void ShowLevelClear()
	{
		if (!levelClearMenu.activeSelf) {
			AudioManager.SharedInstance.PlayGameCompleteSound ();
			levelClearMenu.SetActive (true);
			// The play count rises before RateUs is asked; the interstitial is shown only when
			// ShowRateUsAtLevel(2) returns false.
			RateUs.SharedInstance.GamePlayNumber++;
			if(!RateUs.SharedInstance.ShowRateUsAtLevel(2))
				AdsManager.SharedInstance.ShowAds (Location.LevelClear);
		}
	}
		
	#region UI Events

	public void OnNoAdsClicked()
	{
		// Buys the non-consumable product at index 0.
		IAPController.SharedInstance.PurchaseNonConsumableProduct (0);
	}

	public void OnRestoreClicked()
	{
		IAPController.SharedInstance.RestorePurchases ();
	}

	public void OnMainMenuPlayNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		mainMenu.SetActive (false);
		userHeroSelectionMenu.SetActive (true);
		AdsManager.SharedInstance.ShowAds (Location.PlayNext);
	}

	public void OnMainMenuMoreGamesClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		AdsManager.SharedInstance.ShowMoreGames ();
	}

	public void OnMainMenuEarnCashClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		// Assigning replaces any earlier handler; the reward goes through the PlayerCash setter,
		// so it is saved and shown at once.
		AdsManager.SharedInstance.OnRewardedVideoCompleted = delegate(int reward) {
			PlayerCash += reward;
		};
		AdsManager.SharedInstance.ShowRewardedVideo ();
	}

	public void OnMainMenuRateUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		RateUs.SharedInstance.ShowRateUs (true);
	}

	public void OnMainMenuLikeUsClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
	}


	public void OnLevelsMenuNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		levelsMenu.SetActive (false);
		// The gameplay HUD is enabled straight away, before the asynchronous load completes.
		LoadSceneAsync ("Game_Play");
		gamePlayMenu.SetActive (true);
	}

	public void OnLevelsMenuBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		userHeroSelectionMenu.SetActive (true);
		levelsMenu.SetActive (false);
		AdsManager.SharedInstance.ShowAds (Location.Back);
	}



	public void OnUserHeroSelectionNextClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		userHeroSelectionMenu.SetActive (false);
		levelsMenu.SetActive (true);
	}

	public void OnUserHeroSelectionBackClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		mainMenu.SetActive (true);
		userHeroSelectionMenu.SetActive (false);
		AdsManager.SharedInstance.ShowAds (Location.Back);
	}



	public void OnPauseGameClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		// A timeScale of 0 freezes scaled time; each handler that leaves the pause or end panels
		// sets it back to 1.
		Time.timeScale = 0;
		gamePausedMenu.SetActive (true);
		AdsManager.SharedInstance.ShowAds (Location.Paused);
	}

	public void OnLevelRestartClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		Time.timeScale = 1;
		gamePausedMenu.SetActive (false);
		levelClearMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		LoadSceneAsync ("Game_Play");

	}

	public void OnMainMenuClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		Time.timeScale = 1;
		gamePausedMenu.SetActive (false);
		levelClearMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		gamePlayMenu.SetActive (false);
		mainMenu.SetActive (true);
		AdsManager.SharedInstance.ShowAds (Location.MainMenu);
		// Reloading UI_Scene creates a second manager, which Awake destroys, so these panel states
		// remain in effect.
		LoadSceneAsync ("UI_Scene");
		AudioManager.SharedInstance.PlayMenuBGSound ();
	}

	public void OnPauseMenuResumeClicked()
	{
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		Time.timeScale = 1;
		gamePausedMenu.SetActive (false);
	}

	public void OnLevelClearPlayNextClicked()
	{
		Time.timeScale = 1;
		AudioManager.SharedInstance.PlayButtonClickedSound ();
		// Stops at numberOfLevels; e.g. with 20 levels, clearing level 20 leaves it at 20 and
		// replays it.
		if (CurrentSelectedLevel < numberOfLevels) {
			CurrentSelectedLevel++;
		} 

		levelClearMenu.SetActive (false);
		LoadSceneAsync ("Game_Play");
	}

	#endregion 

	#region Coroutines

	IEnumerator SceneLoader(string sceneName,System.Action OnSceneLoaded)
	{
		ShowLoadingPanel ();

		// Yielding the AsyncOperation resumes the coroutine when the load is done, and it keeps
		// running because this object survives the scene change.
		yield return SceneManager.LoadSceneAsync (sceneName);
		HideLoadingPanel ();
		if (OnSceneLoaded != null) {
			OnSceneLoaded ();
		}
	}

	/// <summary>
	/// Same flow as the string overload, but selects the scene by build index.
	/// </summary>
	IEnumerator SceneLoader(int sceneBuildIndex,System.Action OnSceneLoaded)
	{
		ShowLoadingPanel ();

		yield return SceneManager.LoadSceneAsync (sceneBuildIndex);
		HideLoadingPanel ();
		if (OnSceneLoaded != null) {
			OnSceneLoaded ();
		}
	}
	#endregion

	#region Editor Code

	/// <summary>
	/// Runs from the inspector's context menu in the editor; it adds numberOfLevels children named
	/// "1" to "N" under levelsParent, and running it again adds another full set.
	/// </summary>
	[ContextMenu("Init Levels")]
	void InitLevels()
	{
		for (int i = 0; i < numberOfLevels; i++) {
			GameObject g = Instantiate (levelPrefab, levelsParent);
			g.name = (i + 1).ToString ();
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = Vector3.zero;
		}
	}


	#endregion 

}
