/*
 * Drives the hero picker. It gathers the children of a scene object named "UserHeroes", shows only
 * the child at selectedHero, and reflects that hero's lock state and stats from
 * UserHeroController. Next and previous cycle the index with wrap-around, and whenever the shown
 * hero is unlocked its index is saved as UIManager.CurrentSelectedHero. Unlocking goes through
 * UserHeroController, and a price-based failure offers a rewarded video that adds cash. Enabling
 * the panel restores the saved hero and shows the heroes' parent, and disabling hides it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UserHeroStats
{
	/// <summary>
	/// top_speed, Engine and steer are written to Image.fillAmount, so they act as fractions from 0
	/// to 1; only priceString, not price, is displayed here.
	/// </summary>
	public float top_speed;
    public float Engine ;
	public float steer ;
	public int price;
	public string priceString;

}

/// <summary>
/// UserHeroSelection
/// </summary>
public class UserHeroSelection : MonoBehaviour {

	[SerializeField]
	private GameObject unlockButton;

	[SerializeField]
	private Button selectButton;

	public Image speed;
	public Image engine;
	public Image steer;
	public Text price;

	/// <summary>
	/// The user heroes.
	/// </summary>
	private GameObject[] userHeroes;

	/// <summary>
	/// The selected hero.
	/// </summary>
	private int selectedHero;


	void Awake()
	{
		// Filling userHeroes in Awake makes the array ready before OnEnable indexes it.
		InitHeroReferences ();
	}

	void OnEnable()
	{
		selectedHero = UIManager.SharedInstance.CurrentSelectedHero;
		ShowSelectedHero ();

		// The first hero's parent holds all the heroes, so it is shown and hidden along with this
		// panel.
		if (userHeroes [0] != null) {
			userHeroes [0].transform.parent.gameObject.SetActive (true);
		}
		// Points the root Canvas at whichever camera is Camera.main each time the panel is
		// enabled.
		transform.root.GetComponent<Canvas>().worldCamera = Camera.main;
	}

	void OnDisable()
	{ 
		if (userHeroes [0] != null)
			userHeroes [0].transform.parent.gameObject.SetActive (false);
	}

	/// <summary>
	/// Raises the next hero clicked event.
	/// </summary>
	public void OnNextHeroClicked(){
		selectedHero++;
		// Wraps forward; e.g. with 3 heroes, index 2 becomes 3 and then resets to 0.
		if (selectedHero >= userHeroes.Length) {
			selectedHero = 0;
		}

		Debug.Log ("Next " + selectedHero);

		ShowSelectedHero ();

	}
	/// <summary>
	/// Raises the previous hero clicked event.
	/// </summary>
	public void OnPreviousHeroClicked(){
		selectedHero--;
		if (selectedHero < 0) {
			// Wraps backward; with 3 heroes, index 0 becomes -1 and then 2.
			selectedHero = userHeroes.Length - 1;
		}

		Debug.Log ("Previous " + selectedHero);

		ShowSelectedHero();

		if (UserHeroController.SharedInstance.IsUserHeroUnlocked (selectedHero)) {
			UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
		}

	}

	public void OnHeroUnlockClicked(){
		
		HeroUnlockCriteria unlockCriteria;
		// On failure, unlockCriteria tells whether price or level blocked the unlock.
		bool unlocked = UserHeroController.SharedInstance.UnlockUserHero (selectedHero, out unlockCriteria);
		if (!unlocked) {
			if (unlockCriteria == HeroUnlockCriteria.PriceBased) {
				GenericPopup.SharedInstance.Create ("Out of Cash!",
					"You don't have enough cash to unlock it!\nGet Some free cash.", "Cancel",
					delegate(GameObject popup) {
						Destroy (popup);
					}
				, "Watch Video",
					delegate(GameObject popup) {
						AdsManager.SharedInstance.OnRewardedVideoCompleted = delegate(int reward) {
							UIManager.SharedInstance.PlayerCash += reward;
						};
						// The popup closes only if the video actually starts; otherwise it stays
						// open so the user can retry or cancel.
						if (AdsManager.SharedInstance.ShowRewardedVideo ()) {
							Destroy (popup);
						}
					});
			} else if (unlockCriteria == HeroUnlockCriteria.LevelBased) {
				print ("Level Based Error Message!!!");
			}
		} else {
			// Redraws so the select button becomes usable and the unlock button is hidden.
			ShowSelectedHero ();
		}
	}

	/// <summary>
	/// Initializes the hero references.
	/// </summary>
	void InitHeroReferences()
	{
		var heroParent = GameObject.Find ("UserHeroes");
		Debug.Log ("HeroParent" + heroParent);
		if (heroParent != null) {
			Debug.Log ("Hero Parent !Null");
			Transform t = heroParent.transform;

			// Sized by child count, so index order follows the hierarchy order under "UserHeroes".
			userHeroes = new GameObject[t.childCount];

			for (int i = 0; i < userHeroes.Length; i++) {
				Debug.Log ("HeroChild  " + i);
				userHeroes [i] = t.GetChild (i).gameObject;
			}
		}

	}

	/// <summary>
	/// Shows the selected hero.
	/// </summary>
	public void ShowSelectedHero(){
		Debug.Log ("Show Selected Hero");
		// Unity's == treats a destroyed object as null, so the lookup runs again after the hero
		// objects are destroyed, for example by a scene reload.
		if (userHeroes [0] == null) {
			InitHeroReferences ();
		}
		Debug.Log ("User heroes " + userHeroes.Length);
		for (int i = 0; i < userHeroes.Length; i++) {
			if (selectedHero == i) {
				userHeroes [i].SetActive (true);
			} else {

				userHeroes [i].SetActive (false);
			}
		}
	
		// Locked heroes can be viewed, but only unlocked ones can be selected or saved.
		if (UserHeroController.SharedInstance.IsUserHeroUnlocked (selectedHero)) {
			selectButton.interactable = true;
			unlockButton.SetActive (false);
		} else {
			
			selectButton.interactable = false;
			unlockButton.SetActive (true);

		}

		//Update current playerpref for user selected hero
		if (UserHeroController.SharedInstance.IsUserHeroUnlocked (selectedHero)) {
			UIManager.SharedInstance.CurrentSelectedHero = selectedHero;
		}

		//Update UserHero Stats
		UserHeroStats userHero = UserHeroController.SharedInstance.GetUserStats (selectedHero);
		Debug.Log("OBj" + userHero);
		speed.fillAmount = userHero.top_speed;
		Debug.Log("Speed is +" + speed.fillAmount);
		engine.fillAmount = userHero.Engine;
		Debug.Log("Engine is +" + engine.fillAmount);
		steer.fillAmount = userHero.steer;
		Debug.Log("steer is +" + steer.fillAmount);
		price.text = userHero.priceString;
	}

}
