/*
 * Plays the attached AudioSource after delay seconds and, unless it loops, destroys the object
 * once the clip has finished.
 */
using UnityEngine;

public class SoundDisabler : MVCElement {

    public float soundDuration;
	public AudioSource audioSource;
	public float delay;

	void OnEnable()
	{
		Invoke("DestroySound", delay);
	}

	void DestroySound () {
		audioSource = GetComponent<AudioSource>();
			audioSource.Play();
			if (audioSource.clip != null) {
				// The extra 0.1 s lets the clip finish before destruction; with no clip,
				// soundDuration keeps its Inspector value.
				soundDuration = audioSource.clip.length + 0.1f;
			}
			if (!audioSource.loop) {
				Destroy(this.gameObject, soundDuration);
			}
	}
}
