// Stand-in for Unity's scene components and assets as plain state (Camera, Rigidbody, colliders,
// meshes, materials, sprites) and for Physics.Raycast against box colliders.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Mesh : Object { }

    public class Material : Object { }

    public class Sprite : Object { }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled box collider on an active object that the ray meets within maxDistance.
        /// A box is centred on its object, turned with it and sized by its world scale; a ray that
        /// starts inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            bool found = false;
            Vector3 dir = direction.normalized;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Quaternion inverse = Quaternion.Inverse(go.transform.rotation);
                    Vector3 o = inverse * (origin - go.transform.position), d = inverse * dir, s = go.transform.lossyScale;
                    float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        if (Math.Abs(ds[i]) < 1e-9f)
                        {
                            if (Math.Abs(os[i]) > half[i]) far = float.NegativeInfinity;
                            continue;
                        }
                        float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    if (near >= 0 && near <= far && near <= maxDistance && (!found || near < hit.distance))
                    {
                        found = true;
                        hit = new RaycastHit { collider = box, distance = near };
                    }
                }
            }
            return found;
        }
    }
}
