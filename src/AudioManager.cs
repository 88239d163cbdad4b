/*
 * Plays the looping menu music on the music source and one-shot effects on the sound source;
 * SharedInstance is assigned in Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	[SerializeField]
	private AudioSource musicSource,soundSource;

	[SerializeField]
	private AudioClip menuBGClip,buttonClickedClip,gameOverClip,gameCompleteClip;

	private static AudioManager _instance;

	public static AudioManager SharedInstance{
		get{ return _instance; }
	}

	void Awake(){
		_instance = this;
	}

	public void PlayMenuBGSound()
	{
		// The clip and loop flag must be set before Play, which starts whatever clip is current.
		musicSource.clip = menuBGClip;
		musicSource.loop = true;
		musicSource.Play ();
	}

	public void PlayButtonClickedSound()
	{
		soundSource.PlayOneShot (buttonClickedClip);
	}

	public void PlayGameOverSound()
	{
		soundSource.PlayOneShot (gameOverClip);
	}

	public void PlayGameCompleteSound()
	{
		soundSource.PlayOneShot (gameCompleteClip);
	}
}
