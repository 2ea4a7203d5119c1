// Stand-in for the engine: colliders and ray casts.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider on an active object of the loaded scenes that the ray hits.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (GameObject gameObject in GameObject.All)
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in gameObject.Components)
                {
                    if (component is Collider collider && collider.enabled && collider.Hit(ray, out float distance) && distance < nearest)
                    {
                        nearest = distance;
                        hitInfo = new RaycastHit(collider);
                    }
                }
            }
            return !float.IsPositiveInfinity(nearest);
        }
    }

    /// <summary>
    /// Its shape is taken to be the unit cube of its object's local space (the engine's cube and
    /// quad meshes fit in it).
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// Slab test in local space; a point keeps its ray parameter under the affine map, so the
        /// parameter is the world distance along the (unit) direction.
        /// </summary>
        internal bool Hit(Ray ray, out float distance)
        {
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            float[] origin = { o.x, o.y, o.z };
            float[] direction = { d.x, d.y, d.z };
            float near = 0f;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (Math.Abs(origin[axis]) > 0.5f)
                    {
                        near = float.PositiveInfinity;
                    }
                    continue;
                }
                float t1 = (-0.5f - origin[axis]) / direction[axis];
                float t2 = (0.5f - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public sealed class MeshCollider : Collider
    {
    }

    public struct Ray
    {
        /// <summary>
        /// The direction is made unit length.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            this.direction = direction / length;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }
}
