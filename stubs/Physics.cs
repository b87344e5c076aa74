// Stand-in for the Unity engine, not the engine itself: plain physics with axis-aligned boxes,
// enough for the rays, ground checks, falls and collisions that src/ relies on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Vector3 extents => Vector3.zero;
        internal float top => transform.position.y + extents.y;
    }

    /// <summary>An axis-aligned box of the given size at its object's position.</summary>
    public class BoxCollider : Collider
    {
        /// <summary>
        /// Position only: unlike Unity's BoxCollider, this box has no center offset and ignores the
        /// object's rotation and scale.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extents => size / 2;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal Collider restingOn;

        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
        internal Collision(GameObject gameObject, Vector3 relativeVelocity)
        {
            this.gameObject = gameObject;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class CharacterController : Component
    {
        public Vector3 center = new Vector3(0, 1, 0);
        public float height = 2;

        /// <summary>Translates, but never moves the bottom down into a collider below the controller's centre.</summary>
        public void Move(Vector3 motion)
        {
            // Unity's Move also stops motion against walls and ceilings, slides along them and
            // returns CollisionFlags. This stub only keeps the controller from sinking through a
            // top surface and returns nothing.
            Vector3 now = transform.position, next = now + motion;
            float bottom = center.y - height / 2;
            foreach (Collider c in Physics.Colliders())
                if (c.gameObject != gameObject && Physics.Above(c, next) && c.top <= now.y + center.y && next.y + bottom < c.top)
                    next.y = MathF.Max(next.y, MathF.Min(now.y, c.top - bottom));
            transform.position = next;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed here, while Unity uses the camera's real pixel size.
        /// </summary>
        internal const float screenWidth = 1920, screenHeight = 1080;
        public float fieldOfView = 60;

        /// <summary>A ray from the camera's position through a point of the screen.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360f);
            Vector3 local = new Vector3((position.x / screenWidth * 2 - 1) * tan * screenWidth / screenHeight,
                (position.y / screenHeight * 2 - 1) * tan, 1);
            // The ray starts at the camera's position, while Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Physics
    {
        private const float Gravity = -9.81f;

        internal static List<Collider> Colliders() =>
            PlayerLoop.ActiveObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        private static IEnumerable<Collider> Colliders(int layerMask) => Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        internal static bool Above(Collider c, Vector3 p)
        {
            Vector3 d = p - c.transform.position, e = c.extents;
            return MathF.Abs(d.x) <= e.x && MathF.Abs(d.z) <= e.z;
        }

        /// <summary>The nearest enabled collider on a layer in the mask that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 min = c.transform.position - c.extents, max = c.transform.position + c.extents;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (o < lo || o > hi) inside = false;
                    if (MathF.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 d = position - c.transform.position, e = c.extents;
                Vector3 outside = new Vector3(MathF.Max(0, MathF.Abs(d.x) - e.x), MathF.Max(0, MathF.Abs(d.y) - e.y), MathF.Max(0, MathF.Abs(d.z) - e.z));
                if (outside.sqrMagnitude <= radius * radius) return true;
            }
            return false;
        }

        private static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, e = a.extents + b.extents;
            return MathF.Abs(d.x) < e.x && MathF.Abs(d.y) < e.y && MathF.Abs(d.z) < e.z;
        }

        /// <summary>Free bodies fall and move; one that first touches a collider gets OnCollisionEnter, as does that
        /// collider's object, and rests on its top.</summary>
        internal static void Step(float deltaTime)
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in PlayerLoop.ActiveObjects().SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
            {
                if ((body.constraints & RigidbodyConstraints.FreezePosition) != 0 || !body.gameObject.activeInHierarchy) continue;
                if (body.useGravity) body.velocity.y += Gravity * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                Collider own = body.GetComponent<Collider>();
                if (own == null || !own.enabled) continue;
                Collider hit = colliders.FirstOrDefault(c => c.gameObject != body.gameObject && c.enabled && c.gameObject.activeInHierarchy && Overlap(own, c));
                if (hit == null)
                {
                    body.restingOn = null;
                    continue;
                }
                Vector3 velocity = body.velocity, p = body.transform.position;
                body.velocity = Vector3.zero;
                // Any overlap lifts the body onto the top of the collider it hit, even when it
                // came from the side or below. Unity instead pushes a body out along the direction
                // of least overlap.
                body.transform.position = new Vector3(p.x, hit.top + own.extents.y, p.z);
                if (hit == body.restingOn) continue;
                body.restingOn = hit;
                PlayerLoop.SendToAll(body.gameObject, "OnCollisionEnter", new Collision(hit.gameObject, velocity));
                PlayerLoop.SendToAll(hit.gameObject, "OnCollisionEnter", new Collision(body.gameObject, velocity));
            }
        }
    }
}
