/*
 * Plays the click clip once on the AudioSource beside this script.
 */
using UnityEngine;

public class MySoundManager : MonoBehaviour {

	public AudioClip ClickSound;

	public void PlaySoundClick()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(ClickSound);
	}
}
