/*
 * Plays the finish clip once through the object's own AudioSource.
 */
using UnityEngine;

public class SoundManager : SingletonPrefab<SoundManager>
{
	public AudioClip finishSound;

	public void PlayFinishSound()
	{
		GetComponent<AudioSource>().PlayOneShot(finishSound);
	}
}
