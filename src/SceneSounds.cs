/*
 * Plays checkpoint and collectable sounds through one AudioSource, so a new sound cuts off the one
 * playing.
 */
using UnityEngine;

public class SceneSounds : MonoBehaviour {
	AudioSource asc;
	public AudioClip checkpointClip;
	public AudioClip collectableClip;

	void Start () {
		asc = GetComponent<AudioSource> ();
	}

	internal void playCheckpoint() {
		// Base levels (0.35 here, 0.45 for collectables) are scaled by the global effects volume.
		asc.volume = 0.35f * SoundControl.effectsVolume;
		asc.clip = checkpointClip;
		asc.Play ();
	}

	internal void playCollectable() {
		asc.volume = 0.45f * SoundControl.effectsVolume;
		asc.clip = collectableClip;
		asc.Play ();
	}
	
}
