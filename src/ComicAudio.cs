/*
 * Plays one-shot sound effects through the attached AudioSource; the effects volume is read on
 * each play, so a change applies to the next clip.
 */
using UnityEngine;

public class ComicAudio : MonoBehaviour
{
    public AudioClip breath;
    public AudioClip branchCrack;
    public AudioClip woosh;
    public AudioClip plops;
    public AudioClip fallInBush;
    private AudioSource asrc;

    public void playClip(AudioClip ac)
    {
        asrc.volume = SoundControl.effectsVolume;
        asrc.PlayOneShot(ac);
    }

    void Start()
    {
        asrc = GetComponent<AudioSource>();
    }

    void Update()
    {

    }
}
