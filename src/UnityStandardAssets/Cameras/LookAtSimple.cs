/*
 * Turns this object every frame to face the followed target. It restores the local rotation saved
 * in Start, finds the yaw toward the target, applies it, then finds the pitch in that yawed frame,
 * and combines both on top of the saved rotation.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class LookAtSimple : AbstractTargetFollower
    {
        Vector3 m_FollowAngles;
        Quaternion m_OriginalRotation;
        protected override void Start()
        {
            base.Start();
            m_OriginalRotation = transform.localRotation;
        }
        protected override void FollowTarget(float deltaTime)
        {
            // we make initial calculations from the original local rotation
            transform.localRotation = m_OriginalRotation;

            // tackle rotation around Y first
            var localTarget = transform.InverseTransformPoint(m_Target.position);
            // Yaw in degrees from local x and z, e.g. a target at local (1, 0, 1) gives 45.
            float yAngle = Mathf.Atan2(localTarget.x, localTarget.z)*Mathf.Rad2Deg;

            transform.localRotation = m_OriginalRotation*Quaternion.Euler(0, yAngle, 0);

            // then recalculate new position and tackle rotation around X
            localTarget = transform.InverseTransformPoint(m_Target.position);
            // Measured after the yaw is applied, so the target lies in the local YZ plane and only
            // pitch remains.
            float xAngle = Mathf.Atan2(localTarget.y, localTarget.z)*Mathf.Rad2Deg;

            Vector3 targetAngles = new Vector3(m_FollowAngles.x + Mathf.DeltaAngle(m_FollowAngles.x, xAngle),
                                               m_FollowAngles.y + Mathf.DeltaAngle(m_FollowAngles.y, yAngle));

            // Pitch is negated because a positive Euler X tilts forward downward, while a positive
            // local y means the target is above.
            transform.localRotation = m_OriginalRotation*Quaternion.Euler(-targetAngles.x, targetAngles.y, 0);
        }
    }
}
