/*
 * Plays a skid sound on this object's AudioSource. The skidding flag makes stopSkid do nothing
 * unless startSkid ran before it, and Start must have set asc first.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class GroundEffects : MonoBehaviour
    {
		private AudioSource asc;
		private bool skidding;

		public void startSkid () {
			asc.Play ();
			skidding = true;
		}

		public void stopSkid () {
			if (!skidding) {
				return;
			}
			asc.Stop ();
			skidding = false;
		}

        // Use this for initialization
        private void Start()
        {
			asc = GetComponent<AudioSource> ();
        }

        // Update is called once per frame
        private void Update()
        {
	  
        }
    }
}
