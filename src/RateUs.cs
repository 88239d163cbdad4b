/*
 * Shows a rating prompt through GenericPopup. "Rate Now" opens storeURL and stores "_rated" as 1,
 * which stops later prompts unless they are forced. "Later" only closes the popup. GamePlayNumber
 * is a stored counter that other code sets.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

	[SerializeField]
	private string storeURL;

	private static RateUs _instance;

	public static RateUs SharedInstance{
		get{ return _instance; }
	}

	public int GamePlayNumber
	{
		get{ return PlayerPrefs.GetInt ("_gamePlayNumber", 0); }
		set{ PlayerPrefs.SetInt ("_gamePlayNumber", value); }
	}

	bool IsRated{
		get{ return PlayerPrefs.GetInt ("_rated", 0) == 1; }
	}

	void Awake(){
		_instance = this;
	}

	public bool ShowRateUsAtLevel(int gamePlayNumber)
	{
		// This prompts only when the stored counter equals the argument exactly; for example, a
		// counter of 2 asked about 2 shows the popup, and asked about 3 it does not.
		if (GamePlayNumber != gamePlayNumber || IsRated) {
			return false;
		}
		ShowRateUs (false);
		return true;
	}

	public void ShowRateUs(bool force)
	{
		if (!force && IsRated) {
			return;
		}
		GenericPopup.SharedInstance.Create ("Rate Us", "Enjoying the game? Please rate it!", "Later",
			delegate(GameObject popup) {
				Destroy (popup);
			}
		, "Rate Now",
			delegate(GameObject popup) {
				Application.OpenURL (storeURL);
				PlayerPrefs.SetInt ("_rated", 1);
				Destroy (popup);
			});
	}
}
