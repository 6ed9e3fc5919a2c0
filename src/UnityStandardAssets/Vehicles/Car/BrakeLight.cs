/*
 * Every frame, turns on all renderers under this object while the assigned car brakes, and turns
 * them off otherwise.
 */
#pragma warning disable 649
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class BrakeLight : MonoBehaviour
    {
        public CarController car;
		
        private void visibility(bool v) {
            Renderer[] childRenderers = gameObject.GetComponentsInChildren<Renderer>();
            foreach(Renderer r in childRenderers) {
                r.enabled = v;
            }
        }
        void Start()
        {
        }

        void Update()
        {
			// Only an input strictly above 0.1 shows them, so an input of exactly 0.1 hides them.
			visibility(car.BrakeInput>0.1f);
        }
    }
}
