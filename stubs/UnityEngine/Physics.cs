// Stand-in for Unity's engine (UnityEngine): a plain physics step with gravity, box contacts and triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal bool _sleeping;

        /// <summary>
        /// Mass plays no part in this stub, so Force acts like Acceleration and Impulse acts like
        /// VelocityChange, whereas Unity divides Force and Impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            bool instant = mode == ForceMode.VelocityChange || mode == ForceMode.Impulse;
            velocity += instant ? force : force * Time.deltaTime;
            _sleeping = false;
        }

        public void Sleep()
        {
            _sleeping = true;
        }

        public void WakeUp()
        {
            _sleeping = false;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        // The world axis-aligned box around the collider.
        internal virtual void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // Added by code, it fits the mesh of the object, as Unity fits a collider to its mesh.
        internal override void Attached()
        {
            MeshFilter mesh = gameObject.GetComponent<MeshFilter>();
            if (mesh != null)
            {
                center = mesh.center;
                size = mesh.size;
            }
        }

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 local = center;
                for (int axis = 0; axis < 3; axis++)
                {
                    local[axis] += ((corner >> axis) & 1) == 0 ? -size[axis] / 2 : size[axis] / 2;
                }
                Vector3 world = transform.TransformPoint(local);
                for (int axis = 0; axis < 3; axis++)
                {
                    min[axis] = Mathf.Min(min[axis], world[axis]);
                    max[axis] = Mathf.Max(max[axis], world[axis]);
                }
            }
        }
    }

    // Host side: the bounds of a placeholder model's mesh.
    public class MeshFilter : Component
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// Only the other object is carried here; Unity's Collision also reports contacts, impulse,
    /// relative velocity and the other collider and rigidbody.
    /// </summary>
    public class Collision
    {
        private readonly GameObject _gameObject;

        internal Collision(GameObject other)
        {
            _gameObject = other;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }
    }

    internal static class Physics
    {
        private const float Gravity = -9.81f;
        private const float Touching = 1e-4f;
        private static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        // Each rigidbody's box against every other live collider: triggers send OnTriggerEnter when the
        // overlap begins; solids push the rigidbody out along the axis of least overlap, stop its velocity
        // into the other and send OnCollisionEnter when the contact begins.
        internal static void Step(float deltaTime)
        {
            if (deltaTime <= 0) { return; }
            List<Object> colliders = Engine.Live(typeof(Collider));
            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Engine.Live(typeof(Rigidbody)))
            {
                if (body._sleeping) { continue; }
                // Gravity is a fixed downward value applied to every awake body in this stub,
                // unlike Unity, which reads Physics.gravity and skips bodies with useGravity off
                // or isKinematic set.
                body.velocity.y += Gravity * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                foreach (Collider own in colliders)
                {
                    if (own.gameObject != body.gameObject) { continue; }
                    foreach (Collider other in colliders)
                    {
                        if (other.gameObject == body.gameObject) { continue; }
                        Vector3 overlap, ownCenter, otherCenter;
                        if (!Overlap(own, other, out overlap, out ownCenter, out otherCenter)) { continue; }
                        bool began = !s_contacts.Contains((own, other));
                        contacts.Add((own, other));
                        if (own.isTrigger || other.isTrigger)
                        {
                            if (began)
                            {
                                Engine.Send(own.gameObject, "OnTriggerEnter", other);
                                Engine.Send(other.gameObject, "OnTriggerEnter", own);
                            }
                            continue;
                        }
                        int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
                        float direction = ownCenter[axis] < otherCenter[axis] ? -1f : 1f;
                        if (overlap[axis] > 0)
                        {
                            Vector3 push = Vector3.zero;
                            push[axis] = overlap[axis] * direction;
                            body.transform.position += push;
                        }
                        if (body.velocity[axis] * direction < 0)
                        {
                            Vector3 velocity = body.velocity;
                            velocity[axis] = 0;
                            body.velocity = velocity;
                        }
                        // Only Enter messages exist in this stub; Unity also sends Stay and Exit
                        // messages while a contact lasts and when it ends.
                        if (began)
                        {
                            Engine.Send(own.gameObject, "OnCollisionEnter", new Collision(other.gameObject));
                            Engine.Send(other.gameObject, "OnCollisionEnter", new Collision(body.gameObject));
                        }
                    }
                }
            }
            s_contacts = contacts;
        }

        private static bool Overlap(Collider a, Collider b, out Vector3 overlap, out Vector3 aCenter, out Vector3 bCenter)
        {
            Vector3 aMin, aMax, bMin, bMax;
            a.WorldBox(out aMin, out aMax);
            b.WorldBox(out bMin, out bMax);
            overlap = Vector3.zero;
            aCenter = (aMin + aMax) * 0.5f;
            bCenter = (bMin + bMax) * 0.5f;
            for (int axis = 0; axis < 3; axis++)
            {
                overlap[axis] = Mathf.Min(aMax[axis], bMax[axis]) - Mathf.Max(aMin[axis], bMin[axis]);
                if (overlap[axis] < -Touching) { return false; }
            }
            return true;
        }
    }
}
