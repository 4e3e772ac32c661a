// Stand-in for the Unity engine: box colliders, character controllers, ray casts and the camera.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>Kept aligned to the world's axes, whatever the object's rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Contains(Vector3 p)
        {
            Vector3 c = transform.position + center;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Math.Abs(p.z - c.z) <= size.z / 2;
        }

        /// <summary>Where along the ray it enters the box, or -1.</summary>
        internal float Enter(Ray ray, float maxDistance)
        {
            // A ray that starts inside a box hits it at distance 0 here, while Unity's ray casts
            // skip colliders that contain the origin.
            Vector3 c = transform.position + center;
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], low = c[i] - size[i] / 2, high = c[i] + size[i] / 2;
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < low || o > high) return -1;
                    continue;
                }
                float t1 = (low - o) / d, t2 = (high - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves along the ground at the given speed per second; gravity keeps it on the ground.</summary>
        public void SimpleMove(Vector3 speed)
        {
            // Only moves: no collision or gravity is applied, and unlike Unity's SimpleMove
            // nothing reports whether it is grounded.
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => Cast(ray, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = Cast(new Ray(origin, direction), maxDistance);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>
        /// Only box colliders are hit, so a character controller, which Unity casts against as a
        /// capsule, is never struck.
        /// </summary>
        private static RaycastHit[] Cast(Ray ray, float maxDistance) =>
            Object.FindObjectsOfType<BoxCollider>()
                .Select(b => (box: b, t: b.Enter(ray, maxDistance)))
                .Where(h => h.t >= 0)
                .Select(h => new RaycastHit { collider = h.box, distance = h.t, point = ray.origin + ray.direction * h.t })
                .ToArray();
    }

    /// <summary>A perspective camera looking along its transform's forward.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        private float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
        private float Aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 v = ScreenToViewportPoint(p);
            Vector3 local = new Vector3((2 * v.x - 1) * HalfHeight * Aspect, (2 * v.y - 1) * HalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * HalfHeight * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * HalfHeight) + 1) / 2 * Screen.height, l.z);
        }
    }
}
