// Stand-in for the Unity engine: plain physics. Bodies fall and rest on solid boxes beneath them,
// and overlapping triggers send enter and exit messages. No rotation, friction or stacking.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual void Box(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        internal bool Overlaps(Collider other)
        {
            Box(out Vector3 a0, out Vector3 a1);
            other.Box(out Vector3 b0, out Vector3 b1);
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }
    }

    /// <summary>
    /// An axis-aligned box: center and size in the object's space, scaled but not rotated.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
            min = c - half;
            max = c + half;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;
        bool kinematic;
        internal HashSet<Collider> contacts = new HashSet<Collider>();
        internal HashSet<Collider> triggers = new HashSet<Collider>();

        /// <summary>
        /// A kinematic body holds still and drops its velocity.
        /// </summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        internal void Step(float dt, List<Collider> live)
        {
            List<Collider> own = new List<Collider>(GetComponentsInChildren<Collider>());
            own.RemoveAll(c => !c.enabled);
            HashSet<Collider> touching = new HashSet<Collider>();
            if (!kinematic)
            {
                if (useGravity)
                {
                    velocity += new Vector3(0, -9.81f, 0) * dt;
                }
                Vector3 move = velocity * dt;
                transform.position += move;
                float push = 0;
                foreach (Collider c in own)
                {
                    if (c.isTrigger)
                    {
                        continue;
                    }
                    c.Box(out Vector3 min, out Vector3 max);
                    foreach (Collider solid in live)
                    {
                        if (solid.isTrigger || !solid.Live || own.Contains(solid))
                        {
                            continue;
                        }
                        solid.Box(out Vector3 s0, out Vector3 s1);
                        bool above = min.x < s1.x && s0.x < max.x && min.z < s1.z && s0.z < max.z;
                        if (above && min.y <= s1.y && min.y - move.y >= s1.y - 0.01f)
                        {
                            push = Math.Max(push, s1.y - min.y);
                            touching.Add(solid);
                        }
                    }
                }
                if (touching.Count > 0)
                {
                    transform.position += new Vector3(0, push, 0);
                    velocity.y = Math.Max(0, velocity.y);
                }
            }
            // Contact sends only OnCollisionStay, from the first step it happens and only to this
            // body's object. Unity also sends OnCollisionEnter when contact begins, and sends
            // collision messages to the object that was hit as well.
            foreach (Collider solid in touching)
            {
                EngineHost.SendAll(gameObject, "OnCollisionStay", new Collision { gameObject = solid.gameObject });
            }
            foreach (Collider solid in contacts)
            {
                if (!touching.Contains(solid))
                {
                    EngineHost.SendAll(gameObject, "OnCollisionExit", new Collision { gameObject = solid.gameObject });
                }
            }
            contacts = touching;

            // Triggers get only enter and exit messages here, whereas Unity also sends
            // OnTriggerStay on each physics step that an overlap lasts.
            HashSet<Collider> inside = new HashSet<Collider>();
            foreach (Collider trigger in live)
            {
                if (!trigger.isTrigger || !trigger.Live || own.Contains(trigger))
                {
                    continue;
                }
                Collider mine = own.Find(c => c.Overlaps(trigger));
                if (mine == null)
                {
                    continue;
                }
                inside.Add(trigger);
                if (!triggers.Contains(trigger))
                {
                    EngineHost.SendAll(gameObject, "OnTriggerEnter", trigger);
                    EngineHost.SendAll(trigger.gameObject, "OnTriggerEnter", mine);
                }
            }
            foreach (Collider trigger in triggers)
            {
                if (!inside.Contains(trigger) && trigger.Live && own.Count > 0)
                {
                    EngineHost.SendAll(gameObject, "OnTriggerExit", trigger);
                    EngineHost.SendAll(trigger.gameObject, "OnTriggerExit", own[0]);
                }
            }
            triggers = inside;
        }
    }
}
