// Stand-in for the Unity engine's physics, plainly: a non-kinematic Rigidbody moves by its velocity
// in each fixed step, a Collider is a box around its transform that rays hit, and contacts are not
// simulated (the host says when a trigger or a collision happens).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;
    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial(string name = "Default") { this.name = name; }
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public bool enabled = true;
        public PhysicMaterial sharedMaterial;
        PhysicMaterial own;

        /// <summary>The collider's own copy of its material, named "&lt;name&gt; (Instance)".</summary>
        public PhysicMaterial material
        {
            get { return own ?? (own = new PhysicMaterial((sharedMaterial != null ? sharedMaterial.name : "Default") + " (Instance)")); }
        }

        /// <summary>Where the ray enters the box, or -1. A ray that starts inside the box does not hit it.</summary>
        internal float Hit(Vector3 o, Vector3 d)
        {
            Vector3 c = transform.position + center, h = size / 2;
            float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z }, dd = { d.x, d.y, d.z }, hh = { h.x, h.y, h.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (dd[i] == 0)
                {
                    if (Math.Abs(oo[i]) > hh[i]) return -1;
                    continue;
                }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near <= far ? near : -1;
        }
    }

    public class WheelCollider : Collider
    {
        public WheelCollider() { size = new Vector3(0, 0, 0); }
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest of the active colliders' boxes along the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    float t = col.Hit(origin, d);
                    if (t >= 0 && (hit.collider == null || t < hit.distance))
                        hit = new RaycastHit { collider = col, distance = t };
                }
            return hit.collider != null;
        }
    }
}
