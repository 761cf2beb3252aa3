// Stand-in for the Unity engine's meshes, camera and physics: only the members the scripts use.
// Ray casts hit the axis-aligned box of each mesh's vertices at its object's position.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Mesh
    {
        N.Vector3[] points = new N.Vector3[0];
        Dictionary<int, List<Vector3>> uvs = new Dictionary<int, List<Vector3>>();
        internal MeshFilter owner;

        public Vector3[] vertices
        {
            get => System.Array.ConvertAll(points, Vector3.From);
            set => points = System.Array.ConvertAll(value, v => v.N);
        }

        public int vertexCount => points.Length;

        public void SetUVs(int channel, List<Vector3> uvs) => this.uvs[channel] = new List<Vector3>(uvs);

        public void GetUVs(int channel, List<Vector3> uvs)
        {
            uvs.Clear();
            if (this.uvs.TryGetValue(channel, out var stored))
                uvs.AddRange(stored);
        }

        /// <summary>No bounds are kept: the ray casts read the vertices.</summary>
        public void RecalculateBounds() { }

        internal Mesh Copy(MeshFilter newOwner) =>
            new Mesh { points = points, uvs = new Dictionary<int, List<Vector3>>(uvs), owner = newOwner };

        /// <summary>
        /// The box takes the object's world position but not its rotation, so a turned object is
        /// still tested as an unturned box, unlike Unity's colliders.
        /// </summary>
        internal bool Hit(N.Vector3 at, Ray ray, ref float distance)
        {
            if (points.Length == 0)
                return false;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = float.PositiveInfinity, high = float.NegativeInfinity;
                foreach (var point in points)
                {
                    low = System.Math.Min(low, point[axis] + at[axis]);
                    high = System.Math.Max(high, point[axis] + at[axis]);
                }
                float origin = ray.origin.N[axis], direction = ray.direction.N[axis];
                if (direction == 0)
                {
                    if (origin < low || origin > high)
                        return false;
                    continue;
                }
                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            if (near < 0 || near > far || near > distance)
                return false;
            distance = near;
            return true;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>This object's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && sharedMesh.owner != this)
                    sharedMesh = sharedMesh.Copy(this);
                return sharedMesh;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 here, while Unity reports the current screen size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public class Camera : Behaviour
    {
        /// <summary>From the camera through a pixel of the screen, with a 60 degree vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = System.MathF.Tan(System.MathF.PI / 6);
            var look = new N.Vector3((pos.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (pos.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, Vector3.From(N.Vector3.Normalize(N.Vector3.Transform(look, transform.rotation.q))));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest hit within maxDistance among the active objects with a mesh.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float distance = maxDistance;
            // Any active object with a mesh can be hit here, with no collider, unlike Unity, where
            // Raycast only hits colliders.
            foreach (var gameObject in Engine.scene)
            {
                var filter = gameObject.GetComponent<MeshFilter>();
                if (gameObject.activeInHierarchy && filter?.sharedMesh != null && filter.sharedMesh.Hit(gameObject.transform.position.N, ray, ref distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, transform = gameObject.transform };
            }
            return hitInfo.transform != null;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        /// <summary>An impulse on a body of mass 1 adds the force to its velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }
}
