/*
 * Plays three UI sound clips through the static share, which Start assigns, so calls made before
 * Start run find it unset.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager share;
	public  AudioSource WrongSelection,RightSelection,Click;
	// Use this for initialization
	void Start () {
		share = this;
	}

	public void PlaySoundWrongSelection()
	{
		WrongSelection.Play();
	}
	public void PlaySoundRightSelection()
	{
		RightSelection.Play();
	}
	public void PlaySoundClick()
	{
		Click.Play();
	}
}
