/*
 * Follows the playing flag set by other code, starting or stopping the child trail particle system
 * only when the flag changes from the previous fixed step.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class TireEffects : MonoBehaviour
    {
		private ParticleSystem trailPs;
		public bool playing;
		private bool pplaying;

        // Use this for initialization
        private void Start()
        {
			trailPs = GetComponentInChildren<ParticleSystem> ();
        }

        private void FixedUpdate()
        {
			if (playing) {
				if (!pplaying) {
					trailPs.Play ();
				}
			} else {
				if (pplaying) {
					trailPs.Stop ();
				}
			}
			pplaying = playing;
        }
    }
}
