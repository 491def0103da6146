// Stand-in for Unity's physics: sphere colliders only, with overlap, penetration, casts and trigger messages.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum QueryTriggerInteraction { Ignore, Collide }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 normal;
    }

    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> Touching = new();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction query)
        {
            int count = 0;
            // Overlap is judged by center distance and radius alone, with no transform scale,
            // where Unity scales the sphere with its object.
            foreach (SphereCollider other in Colliders(layerMask, query).Where(c => Apart(c, position) < radius + c.radius).Take(results.Length))
                results[count++] = other;
            return count;
        }

        /// <summary>
        /// Both colliders must be SphereColliders or the casts throw, and both rotations are
        /// ignored, unlike Unity, which handles any collider shape.
        /// </summary>
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB,
            Quaternion rotationB, out Vector3 direction, out float distance)
        {
            Vector3 apart = positionA - positionB;
            direction = apart.normalized;
            distance = ((SphereCollider)colliderA).radius + ((SphereCollider)colliderB).radius - apart.magnitude;
            return distance > 0f;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask,
            QueryTriggerInteraction query)
        {
            hitInfo = default;
            foreach (SphereCollider other in Colliders(layerMask, query))
            {
                float reach = radius + other.radius;
                Vector3 toCenter = other.transform.position - origin;
                float along = Vector3.Dot(toCenter, direction);
                float miss = toCenter.sqrMagnitude - along * along;
                if (miss > reach * reach) continue;
                // A negative distance: the collider lies behind the start or already holds it, and is not hit.
                float distance = along - MathF.Sqrt(reach * reach - miss);
                if (distance < 0f || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = other, distance = distance, normal = (origin + direction * distance - other.transform.position) / reach };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// A mask of ~0 also hits the Ignore Raycast layer, which Unity's default Raycast mask
        /// leaves out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            SphereCast(origin, 0f, direction, out hitInfo, maxDistance, ~0, QueryTriggerInteraction.Collide);

        internal static void SendTriggers()
        {
            SphereCollider[] all = Colliders(~0, QueryTriggerInteraction.Collide).ToArray();
            // Trigger messages here need no Rigidbody and no OnTriggerStay is ever sent, unlike
            // Unity.
            HashSet<(SphereCollider, SphereCollider)> now = (from a in all from b in all
                where a != b && (a.isTrigger || b.isTrigger) && Apart(a, b.transform.position) < a.radius + b.radius select (a, b)).ToHashSet();
            foreach ((SphereCollider self, SphereCollider other) in now.Except(Touching)) Message(self, "OnTriggerEnter", other);
            foreach ((SphereCollider self, SphereCollider other) in Touching.Except(now)) Message(self, "OnTriggerExit", other);
            Touching = now;
        }

        private static float Apart(Collider collider, Vector3 position) => (collider.transform.position - position).magnitude;

        private static IEnumerable<SphereCollider> Colliders(int layerMask, QueryTriggerInteraction query) =>
            Engine.Objects.Where(o => (layerMask & 1 << o.layer) != 0).SelectMany(o => o.Components).OfType<SphereCollider>()
                .Where(c => !c.isTrigger || query == QueryTriggerInteraction.Collide);

        private static void Message(Collider self, string message, Collider other)
        {
            foreach (Component component in self.gameObject.GetComponents<Component>()) Engine.Send(component, message, other);
        }
    }
}
