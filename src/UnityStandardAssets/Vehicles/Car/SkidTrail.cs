using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class SkidTrail : MonoBehaviour
    {
        /// <summary>
        /// Seconds between the trail leaving the car and its removal, passed to Destroy as a delay.
        /// </summary>
        [SerializeField]
        private float m_PersistTime;          // How long the skidmarks will last

        private IEnumerator Start()
        {
            while (true)
            {
                // Waits a frame before each check, so the parent chain is read only from the first
                // frame on.
                yield return null;
                // once the trail is no longer attached under a car, destroy this skidmark after some time.
                if (transform.parent.parent == null)
                {
                    Destroy(gameObject, m_PersistTime);
                }
            }
        }
    }
}
