/*
 * Moves the rig toward its target and turns it to the target's forward direction, plus an angular
 * offset that callers set. FollowTarget eases toward the target's position. While the offset is
 * nonzero, it snaps to the target's heading and rotates by the offset, which can decay back to
 * zero. Otherwise it turns smoothly.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class SimpleAutoCam : PivotBasedCameraRig
    {
        private int toReset;
        

        public float moveSpeed = 10f;
        public float turnSpeed = 10f;
        Vector3 offset = new Vector3(0f,0f);
        public bool canReset;
        Vector3 refvel;

        public void stop()
        {
            moveSpeed = 0;
            turnSpeed = 0;
        }
        public void resume()
        {
            moveSpeed = 10;
            turnSpeed = 10;
        }
        /// <summary>
        /// p is added to y (yaw) and t to x (pitch). With constr, pitch is held within -35..45,
        /// e.g. 40 + 10 becomes 45.
        /// </summary>
        public void addOffsets(float p, float t, bool constr = true, bool reset = true)
        {
            offset.x += t;
            offset.y += p;
            if (constr)
            {
                if (offset.x > 45f)
                {
                    offset.x = 45f;
                }
                if (offset.x < -35)
                {
                    offset.x = -35;
                }
            }
            canReset = reset;
            // FollowTarget counts this down once per call while an offset exists, so any decay
            // begins only after 200 such calls.
            toReset = 200;
        }

        public void setOffsets(float ox, float oy)
        {
            // SmoothDamp covers only part of the way per call, with refvel carrying velocity
            // between calls, so this must be called repeatedly to reach (ox, oy).
            offset = Vector3.SmoothDamp(offset
                    , new Vector3(ox, oy), ref refvel, 0.1f);
        }
        public void resetOffsets()
        {
            offset.x = 0f;
            offset.y = 0f;
            if (m_Target != null)
            {
                transform.position = m_Target.position;
            }
        }

        protected override void FollowTarget(float deltaTime)
        {
            // move whole rig towards target
            if (deltaTime > 0 && m_Target != null)
            {
                // Covers deltaTime*moveSpeed of the remaining distance, e.g. 0.02*10 = 0.2. Lerp
                // clamps factors above 1.
                transform.position = Vector3.Lerp(transform.position, m_Target.position
                    , deltaTime*moveSpeed);
                // look at the target
                if (offset.sqrMagnitude > 0f)
                {
                    toReset--;
                    if (canReset && toReset < 0)
                    {
                        // Shrinks the offset by 10% per call. Once its squared size falls below 1
                        // it becomes zero, and the smooth-turn branch takes over.
                        offset.x *= 0.9f;
                        offset.y *= 0.9f;
                        if (offset.sqrMagnitude < 1)
                        {
                            offset.Set(0,0,0);
                        }
                    }
                    transform.rotation =
                    Quaternion.LookRotation(m_Target.forward, Vector3.up);
                    transform.Rotate(offset);
                }
                else
                {
                    transform.rotation = Quaternion.Lerp(transform.rotation,
                    Quaternion.LookRotation(m_Target.forward, Vector3.up), turnSpeed*deltaTime);

                }
                
            }
        }
    }
}
