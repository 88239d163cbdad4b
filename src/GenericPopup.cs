/*
 * Makes a new copy of popupPrefab under this object for each request, fills its two texts and
 * wires its two buttons. Each callback receives that copy, because the popup stays until a
 * callback destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GenericPopup : MonoBehaviour {

	/// <summary>
	/// Children: title and message texts, then the left and right buttons, each with its label.
	/// </summary>
	[SerializeField]
	private GameObject popupPrefab;

	private static GenericPopup _instance;

	public static GenericPopup SharedInstance{
		get{ return _instance; }
	}

	void Awake(){
		_instance = this;
	}

	public void Create(string title,string message,string leftText,Action<GameObject> onLeft,string rightText,Action<GameObject> onRight)
	{
		// The copy's children are read by index, so the prefab must keep the order title, message,
		// left, right.
		GameObject popup = Instantiate (popupPrefab, transform);
		Transform t = popup.transform;
		t.GetChild (0).GetComponent<Text> ().text = title;
		t.GetChild (1).GetComponent<Text> ().text = message;
		SetButton (t.GetChild (2), leftText, onLeft, popup);
		SetButton (t.GetChild (3), rightText, onRight, popup);
	}

	void SetButton(Transform button,string text,Action<GameObject> onClick,GameObject popup)
	{
		button.GetComponent<Text> ().text = text;
		// Listeners go on this copy's button only, so they do not pile up across popups.
		button.GetComponent<Button> ().onClick.AddListener (delegate {
			onClick (popup);
		});
	}
}
