/*
 * Picks tire sounds on one shared AudioSource from the skidding and sanding flags that other code
 * sets. Each fixed step it compares them with the previous step, so clips start and stop only when
 * a flag changes. Sand takes priority: while sanding, the skid flag is ignored. Both volumes scale
 * with SoundControl.effectsVolume.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class TireAudio : MonoBehaviour
    {
		private AudioSource asc;
		public AudioClip skid;
		public AudioClip sand;
		public bool skidding;
		public bool sanding;
		private bool pskidding;
		private bool psanding;

		private void startSand () {
			asc.volume = 1f * SoundControl.effectsVolume;
			asc.clip = sand;
			asc.Play ();
		}

		private void startSkid () {
			// The skid clip plays at 0.42 of the effects volume, while sand plays at full volume.
			asc.volume = 0.42f * SoundControl.effectsVolume;
			asc.clip = skid;
			asc.Play ();
		}

		public void mute () {
			asc.mute = true;
		}

		public void unmute () {
			asc.mute = false;
		}

		public void stop () {
			asc.Stop ();
		}


        // Use this for initialization
        private void Start()
        {
			asc = GetComponent<AudioSource> ();
        }

        private void FixedUpdate()
        {
			if (sanding) {
				if (!psanding) {
					startSand ();
				}
			} else {
				if (psanding) {
					stop ();
					// The skid, stopped with the sand, starts again if still skidding.
					pskidding = false;
				}
			}
			psanding = sanding;
			if (sanding) {
				return;
			}
			if (skidding) {
				if (!pskidding) {
					startSkid ();
				}
			} else {
				if (pskidding) {
					stop ();
				}
			}
			pskidding = skidding;
        }
    }
}
