using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    // This script is designed to be placed on the root object of a camera rig,
    // comprising 3 gameobjects, each parented to the next:

    // 	Camera Rig
    // 		Pivot
    // 			Camera

    public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
        // This script serves as the base class for pivot-based camera rigs

        protected Transform m_Cam; // the transform of the camera
        protected Transform m_Pivot; // the point at which the camera pivots around
        protected Vector3 m_LastTargetPosition;


        /// <summary>
        /// Needs a Camera on this object or a child, or reading its transform throws. The pivot is
        /// the camera's direct parent, so the camera must sit straight under it.
        /// </summary>
        protected virtual void Awake()
        {
            // find the camera in the object hierarchy
            m_Cam = GetComponentInChildren<Camera>().transform;
            m_Pivot = m_Cam.parent;
        }
    }
}
