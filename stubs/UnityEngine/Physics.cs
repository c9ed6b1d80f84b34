// Stand-in for Unity's physics: colliders as axis-aligned boxes at their object's position,
// Physics.Raycast against the solid boxes, CharacterController.Move and LayerMask. Trigger entry
// is reported by World each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return System.Math.Abs(d.x) <= size.x / 2 && System.Math.Abs(d.y) <= size.y / 2 && System.Math.Abs(d.z) <= size.z / 2;
        }
    }

    public enum CollisionFlags { None = 0, CollidedSides = 1 }

    public class CharacterController : Collider
    {
        public CollisionFlags Move(Vector3 motion)
        {
            // In this stub the whole motion is applied and None returned, unlike Unity, which
            // stops the controller at colliders and reports the contact.
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest solid box the ray enters; a ray that starts inside a box does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject g in World.objects)
            {
                BoxCollider box = g.GetComponent<BoxCollider>();
                if (box == null || box.isTrigger || !g.activeInHierarchy || box.Contains(origin)) continue;
                float near = 0, far = float.MaxValue;
                Vector3 c = g.transform.position;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float lo = c[i] - box.size[i] / 2 - origin[i], hi = c[i] + box.size[i] / 2 - origin[i];
                    if (dir[i] == 0)
                    {
                        if (lo > 0 || hi < 0) near = float.MaxValue;
                        continue;
                    }
                    float t1 = lo / dir[i], t2 = hi / dir[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = origin + dir * near, distance = near, transform = g.transform };
                }
            }
            return best < float.MaxValue;
        }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            int layer;
            // In this stub an unknown name gets a new layer numbered from 8 up, unlike Unity,
            // which returns -1.
            if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }
}
