// Stand-in for the engine's physics, plain: bodies move by their velocity, wheels push and turn them, box triggers send OnTriggerEnter/Exit, rays hit the collider the host says is under the pointer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 centerOfMass { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool isKinematic { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }
    public struct WheelHit
    {
        public Collider collider;
        public float forwardSlip, sidewaysSlip;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal bool contains(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center;
            return Mathf.Abs(l.x) <= size.x / 2f && Mathf.Abs(l.y) <= size.y / 2f && Mathf.Abs(l.z) <= size.z / 2f;
        }
    }
    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.35f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public float rpm { get; internal set; }
        /// <summary>The solid collider under the wheel within its radius, found at the last physics step.</summary>
        internal Collider ground;
        public bool isGrounded { get { return ground != null; } }
        public WheelFrictionCurve forwardFriction { get; set; }
        public WheelFrictionCurve sidewaysFriction { get; set; }
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }
        /// <summary>Forward slip: how much faster the ground goes by than the wheel's rim (braking slip is positive);
        /// sideways slip: how fast the body slides across the wheel.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 v = attachedRigidbody.velocity;
            hit = new WheelHit { collider = ground, sidewaysSlip = Vector3.Dot(v, transform.right),
                forwardSlip = Vector3.Dot(v, transform.forward) - rpm / 60f * 2f * Mathf.PI * radius };
            return ground != null;
        }
    }

    public struct ContactPoint { public Vector3 point; }
    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 point;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Rigidbody)> inside = new HashSet<(Collider, Rigidbody)>();
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>The renderer's geometry is not rebuilt: a ray hits the object that the host says is under the pointer,
        /// when it is active and has an enabled collider on a layer in the mask; else it misses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, ~0); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            GameObject g = Input.pointed;
            Collider c = g != null && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0 ? g.GetComponents<Collider>().FirstOrDefault(x => x.enabled) : null;
            hit = new RaycastHit { collider = c, point = c != null ? c.transform.position : Vector3.zero };
            return c != null;
        }

        internal static void step(float dt)
        {
            Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Collider[] solids = colliders.Where(c => !c.isTrigger && !(c is WheelCollider)).ToArray();
            foreach (Rigidbody rb in bodies.Where(b => !b.isKinematic)) move(rb, solids, dt);
            Collider[] triggers = colliders.Where(c => c.isTrigger).ToArray();
            foreach (Rigidbody rb in bodies)
                foreach (Collider t in triggers)
                {
                    bool now = t.attachedRigidbody != rb && t.contains(rb.position);
                    if (now == inside.Contains((t, rb))) continue;
                    if (now) inside.Add((t, rb)); else inside.Remove((t, rb));
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    Collider own = rb.GetComponentInChildren<Collider>();
                    if (own != null) t.SendMessage(message, own, SendMessageOptions.DontRequireReceiver);
                    rb.SendMessage(message, t, SendMessageOptions.DontRequireReceiver);
                }
            inside.RemoveWhere(p => !p.Item1 || !p.Item2 || !p.Item1.gameObject.activeInHierarchy || !p.Item1.enabled);
        }

        /// <summary>A wheel is on the ground when a solid collider holds its lowest point (its radius under its centre).
        /// Wheels on the ground drive the body along its forward: torque over radius and mass, brakes stop it, front steer
        /// turns it, and the body rests on the ground; with no wheel on the ground it falls.</summary>
        static void move(Rigidbody rb, Collider[] solids, float dt)
        {
            WheelCollider[] wheels = rb.GetComponentsInChildren<WheelCollider>();
            RigidbodyConstraints fr = rb.constraints;
            foreach (WheelCollider w in wheels)
                w.ground = solids.FirstOrDefault(c => c.attachedRigidbody != rb && c.contains(w.transform.position - Vector3.up * w.radius));
            if (!wheels.Any(w => w.isGrounded))
                rb.velocity += Physics.gravity * dt;
            else
            {
                Vector3 forward = rb.transform.forward;
                float speed = Vector3.Dot(rb.velocity, forward);
                speed += wheels.Sum(w => w.motorTorque / w.radius) / rb.mass * dt;
                float brake = wheels.Sum(w => w.brakeTorque / w.radius) / rb.mass * dt;
                speed = Mathf.Abs(speed) <= brake ? 0f : speed - Mathf.Sign(speed) * brake;
                float steer = wheels.Select(w => w.steerAngle).Where(a => a != 0f).DefaultIfEmpty(0f).Average();
                if ((fr & RigidbodyConstraints.FreezeRotationY) == 0 && steer != 0f)
                    rb.transform.Rotate(0f, speed * dt * Mathf.Tan(steer * Mathf.Deg2Rad) / 2.5f * Mathf.Rad2Deg, 0f);
                rb.velocity = rb.transform.forward * speed;
                foreach (WheelCollider w in wheels) w.rpm = speed / (2f * Mathf.PI * w.radius) * 60f;
            }
            Vector3 v = rb.velocity;
            if ((fr & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((fr & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((fr & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            rb.transform.position += v * dt;
            if ((fr & RigidbodyConstraints.FreezeRotation) == 0 && rb.angularVelocity != Vector3.zero)
                rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * Mathf.Rad2Deg * dt) * rb.transform.rotation;
        }
    }
}
