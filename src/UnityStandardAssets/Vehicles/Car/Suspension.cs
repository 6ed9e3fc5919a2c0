using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class Suspension : MonoBehaviour
    {
        public GameObject wheel;  // This is the target position which will be projected to the ground
        private Vector3 m_TargetOriginalPosition;
        private Vector3 m_Origin;

        // Use this for initialization
        private void Start()
        {
            //Keep track of the initial positions of the target and this transform
            m_TargetOriginalPosition = wheel.transform.localPosition;
            m_Origin = transform.localPosition;
        }

        // Update is called once per frame
        private void Update()
        {
            // Move the position of the transform by the offset of the target position
            transform.localPosition = m_Origin + (wheel.transform.localPosition - m_TargetOriginalPosition);
        }
    }
}
