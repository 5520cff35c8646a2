// A stand-in for the Unity engine, not the engine (see README.md): sphere colliders, rays and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SphereCollider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    // Marks the moving side of a trigger contact.
    public class Rigidbody : Component { }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        // The project's layer names.
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "RayLayer" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(_names, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> _touching = new HashSet<(SphereCollider, SphereCollider)>();

        // The nearest collider on an active object in the mask, within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var to = c.transform.position - ray.origin;
                float along = Vector3.Dot(to, ray.direction);
                float miss = Vector3.Dot(to, to) - along * along, r2 = c.radius * c.radius;
                if (miss > r2) continue;
                float enter = along - MathF.Sqrt(r2 - miss);
                if (enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }

        static IEnumerable<SphereCollider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()).ToList();

        // OnTriggerEnter goes to the trigger's object when a moving collider starts to overlap it, once until they part.
        internal static void Step()
        {
            var all = Colliders();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            foreach (var trigger in all.Where(c => c.isTrigger))
                foreach (var other in all.Where(c => !c.isTrigger && c.GetComponent<Rigidbody>() != null))
                    if (Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius)
                    {
                        now.Add((trigger, other));
                        // The message goes only to the trigger's object and carries no argument,
                        // whereas Unity passes the other Collider and also notifies the other
                        // object; no OnTriggerStay or OnTriggerExit is ever sent here.
                        if (!_touching.Contains((trigger, other))) trigger.gameObject.SendMessage("OnTriggerEnter");
                    }
            _touching = now;
        }
    }
}
