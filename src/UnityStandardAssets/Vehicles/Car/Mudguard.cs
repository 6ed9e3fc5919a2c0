using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class Mudguard : MonoBehaviour
    {
        public CarController carController;

        private Quaternion m_OriginalRotation;

        // Use this for initialization
        private void Start()
        {
            //Keep track of the initial rotation
            m_OriginalRotation = transform.localRotation;
        }

        // Update is called once per frame
        private void Update()
        {
            // Turn the mudguard with the current steering angle
            transform.localRotation = m_OriginalRotation * Quaternion.Euler(0, carController.CurrentSteerAngle, 0);
        }
    }
}
