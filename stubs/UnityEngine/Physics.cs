// Stand-in for Unity's physics (UnityEngine), plain: bodies move by their velocity, wheels drive
// and steer their body, axis-aligned boxes send collision and trigger messages when an overlap
// starts, and rays test the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 moved;

        /// <summary>A force over one 0.02 s physics step.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);

        /// <summary>
        /// No gravity is added here, while Unity pulls a non-kinematic body that has useGravity
        /// set, which is on by default.
        /// </summary>
        internal void Step(float dt, WheelCollider[] wheels)
        {
            moved = Vector3.zero;
            if (isKinematic || dt <= 0) return;
            if (wheels.Length > 0) Drive(wheels, dt);
            Vector3 step = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
            transform.position += step;
            moved = step;
        }

        /// <summary>Torque over radius pushes along forward, brakes slow, steering turns (bicycle model).</summary>
        void Drive(WheelCollider[] wheels, float dt)
        {
            // These wheels have no suspension springs or tyre friction, which Unity's
            // WheelCollider uses to move its body.
            Vector3 forward = transform.forward;
            float speed = Vector3.Dot(velocity, forward);
            speed += wheels.Sum(w => w.motorTorque / w.radius) / mass * dt;
            float brake = wheels.Sum(w => w.brakeTorque / w.radius) / mass * dt;
            speed = speed > 0 ? Math.Max(0, speed - brake) : Math.Min(0, speed + brake);
            float steer = wheels.Average(w => w.steerAngle) * MathF.PI / 180f;
            float wheelBase = Math.Max(1f, 2f * wheels.Max(w => Math.Abs((Quaternion.Inverse(transform.rotation) * (w.transform.position - transform.position)).z)));
            if ((constraints & RigidbodyConstraints.FreezeRotationY) == 0)
                transform.rotation = transform.rotation * Quaternion.Euler(0, speed * MathF.Tan(steer) / wheelBase * dt * 180f / MathF.PI, 0);
            velocity = transform.forward * speed + new Vector3(0, velocity.y, 0);
            foreach (WheelCollider w in wheels) w.rpm = speed / (2f * MathF.PI * w.radius) * 60f;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal (Vector3 min, Vector3 max) Bounds()
        {
            // The box ignores rotation and has no scale here, so it stays axis-aligned, while
            // Unity's BoxCollider turns and scales with its transform.
            Vector3 c = transform.TransformPoint(center), half = size / 2f;
            return (c - half, c + half);
        }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public Vector3 center;
        public float motorTorque, brakeTorque, steerAngle;
        public float rpm { get; internal set; }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default;
            if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out RaycastHit ground, suspensionDistance + radius))
                return false;
            Rigidbody body = attachedRigidbody;
            hit.point = ground.point;
            // sidewaysSlip here is the body's velocity along the wheel's right, not the tyre slip
            // that Unity's WheelHit reports.
            hit.sidewaysSlip = body ? Vector3.Dot(body.velocity, transform.right) : 0;
            return true;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider, otherCollider;
    }

    /// <summary>
    /// Only contacts exists here; Unity's Collision also gives collider, gameObject, rigidbody and
    /// relativeVelocity.
    /// </summary>
    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static T[] Active<T>() where T : Collider =>
            Engine.objects.SelectMany(g => g.components.OfType<T>())
                .Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();

        internal static void Clear() => touching.Clear();

        /// <summary>Moves the bodies, then sends the messages of the overlaps that started.</summary>
        internal static void Step(float dt)
        {
            ILookup<Rigidbody, WheelCollider> wheels = Active<WheelCollider>().ToLookup(w => w.attachedRigidbody);
            foreach (Rigidbody body in Engine.objects.ToArray().SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                if (body.gameObject.activeInHierarchy && !body.destroyed) body.Step(dt, wheels[body].ToArray());
            BoxCollider[] boxes = Active<BoxCollider>();
            Rigidbody[] bodies = boxes.Select(b => b.attachedRigidbody).ToArray();
            var bounds = boxes.Select(b => b.Bounds()).ToArray();
            Vector3[] moved = bodies.Select(r => r?.moved ?? Vector3.zero).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var messages = new List<(GameObject to, string message, object arg)>();
            // Only Enter messages are sent here; Unity also sends Stay and Exit messages for
            // collisions and triggers.
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    var swept = Swept(bounds[i], moved[i] - moved[j]);
                    if (!Overlap(swept, bounds[j])) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        messages.Add((Target(a), "OnTriggerEnter", b));
                        messages.Add((Target(b), "OnTriggerEnter", a));
                    }
                    else if ((ra && !ra.isKinematic) || (rb && !rb.isKinematic))
                    {
                        // Bodies are not stopped or pushed apart here, while Unity's solver
                        // resolves the contact.
                        Vector3 point = (Max(swept.min, bounds[j].min) + Min(swept.max, bounds[j].max)) / 2f;
                        messages.Add((Target(a), "OnCollisionEnter", Contact(a, b, point)));
                        messages.Add((Target(b), "OnCollisionEnter", Contact(b, a, point)));
                    }
                }
            touching = now;
            foreach (var (to, message, arg) in messages)
                if (to && to.activeInHierarchy) Engine.SendTo(to, message, arg);
        }

        static Collision Contact(Collider self, Collider other, Vector3 point) =>
            new Collision { contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } } };

        /// <summary>The object holding the body, else the collider's own object.</summary>
        static GameObject Target(Collider c) => c.attachedRigidbody?.gameObject ?? c.gameObject;

        /// <summary>
        /// A box stretched back over its motion relative to the other body this step, so fast
        /// bullets still hit and bodies moving together do not meet.
        /// </summary>
        static (Vector3 min, Vector3 max) Swept((Vector3 min, Vector3 max) box, Vector3 back) =>
            (Min(box.min, box.min - back), Max(box.max, box.max - back));

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));

        /// <summary>The nearest box the ray enters within the distance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            // distance has no default here and no layer mask is taken, while Unity's Raycast
            // defaults distance to infinity and has layer mask overloads.
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (BoxCollider box in Active<BoxCollider>())
            {
                var (min, max) = box.Bounds();
                float enter = float.MinValue, exit = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(v) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || enter < 0 || enter > distance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
