// Stand-in for the Standard Assets pieces src/ uses but does not hold: the car's drive type, the camera target follower, the waypoint tracker, the cross-platform input namespace and the image effects.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public enum CarDriveType { FrontWheelDrive, RearWheelDrive, FourWheelDrive }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>Base of the camera scripts that follow a target: FollowTarget runs every fixed step while there is a target.</summary>
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        protected virtual void Start() { }

        protected virtual void FixedUpdate()
        {
            if (m_Target != null) FollowTarget(Time.deltaTime);
        }

        protected abstract void FollowTarget(float deltaTime);

        public virtual void SetTarget(Transform newTransform) { m_Target = newTransform; }
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>Tracks a car's progress round a waypoint circuit; only the reset to the start is called.</summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        public float progressDistance;

        public void Reset() { progressDistance = 0f; }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>src/ only names the namespace in using directives; no member is called.</summary>
    public static class CrossPlatformInputManager { }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Base of the shader-driven image effects: the material is made from the shader when first read.</summary>
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material m_Material;

        protected Material material
        {
            get { if (m_Material == null) m_Material = new Material(shader); return m_Material; }
        }
    }

    public static class ImageEffects
    {
        /// <summary>Nothing is drawn: there is no renderer.</summary>
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) { }
    }

    public class BlurOptimized : MonoBehaviour { }

    public class ScreenOverlay : MonoBehaviour
    {
        public float intensity = 1f;
        public Texture2D texture;
    }

    public class DepthOfField : MonoBehaviour
    {
        public float focalSize = 0.05f;
    }

    public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}
