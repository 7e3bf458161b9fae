// Stand-in for Unity's 2D physics (UnityEngine): gravity, moving the bodies, overlap messages and a plain bounce. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static partial void StepPartial(float dt)
        {
            if (dt <= 0) return;
            var bodies = new List<Rigidbody2D>();
            var colliders = new List<Collider2D>();
            foreach (GameObject go in EngineHost.AllObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                bodies.AddRange(go.GetComponents<Rigidbody2D>());
                colliders.AddRange(go.GetComponents<Collider2D>());
            }
            foreach (var rb in bodies)
            {
                if (!rb.simulated) continue;
                if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.Rotate(0, 0, rb.angularVelocity * dt);
            }

            var live = new List<Collider2D>();
            var rbs = new List<Rigidbody2D>();
            foreach (var c in colliders)
            {
                if (!c.enabled) continue;
                var rb = c.attachedRigidbody;
                if (rb != null && !rb.simulated) continue;
                live.Add(c);
                rbs.Add(rb);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    if ((rbs[i] == null && rbs[j] == null) || rbs[i] == rbs[j]) continue;
                    Vector2 n; float depth;
                    if (!Overlap(live[i], live[j], out n, out depth)) continue;
                    var key = (live[i], live[j]);
                    now.Add(key);
                    if (!contacts.Contains(key) && !contacts.Contains((live[j], live[i]))) entered.Add(key);
                }
            contacts = now;

            // A solid contact that goes on is kept apart every frame (its message went on entering),
            // so a body squeezed back into a wall cannot pass through it.
            foreach (var (a, b) in now)
            {
                if (a == null || b == null || a.isTrigger || b.isTrigger || entered.Contains((a, b))) continue;
                Vector2 n; float depth;
                if (Overlap(a, b, out n, out depth)) Bounce(a.attachedRigidbody, b.attachedRigidbody, n, depth);
            }

            // Only the enter messages are sent here; Unity also sends OnCollisionStay2D,
            // OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D.
            foreach (var (a, b) in entered)
            {
                if (a == null || b == null) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                    continue;
                }
                Vector2 n; float depth;
                bool still = Overlap(a, b, out n, out depth);
                Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                if (still) Bounce(ra, rb, n, depth);
                Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = rb });
                Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = ra });
            }
        }

        static void Send(Collider2D c, string method, object arg)
        {
            if (c == null) return;
            c.gameObject.SendMessage(method, arg);
            var rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(method, arg);
        }

        // n points from b to a: a is pushed along n, b against it.
        static void Bounce(Rigidbody2D a, Rigidbody2D b, Vector2 n, float depth)
        {
            bool da = a != null && a.Dynamic, db = b != null && b.Dynamic;
            if (!da && !db) return;
            float share = da && db ? 0.5f : 1f;
            depth += 0.001f;
            if (da) Push(a, n, depth * share);
            if (db) Push(b, -n, depth * share);
        }

        /// <summary>
        /// Push reflects the velocity part that points into the contact, a fully elastic bounce. In
        /// Unity, with the default material's bounciness of 0, a body stops against the contact
        /// instead.
        /// </summary>
        static void Push(Rigidbody2D rb, Vector2 n, float depth)
        {
            rb.transform.position += (Vector3)(n * depth);
            float into = Vector2.Dot(rb.velocity, n);
            if (into < 0) rb.velocity -= 2 * into * n;
        }

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 n, out float depth)
        {
            var ca = a as CircleCollider2D; var cb = b as CircleCollider2D;
            var ba = a as BoxCollider2D; var bb = b as BoxCollider2D;
            n = Vector2.up; depth = 0;
            if (ca != null && cb != null)
            {
                Vector2 d = a.Center - b.Center;
                float r = ca.WorldRadius + cb.WorldRadius, dist = d.magnitude;
                if (dist >= r) return false;
                if (dist > 0) n = d / dist;
                depth = r - dist;
                return true;
            }
            // The box test compares only the x and y extents and ignores rotation. Unity's box
            // colliders turn with their transform.
            if (ba != null && bb != null)
            {
                Vector2 d = a.Center - b.Center, h = ba.HalfSize + bb.HalfSize;
                float px = h.x - Mathf.Abs(d.x), py = h.y - Mathf.Abs(d.y);
                if (px <= 0 || py <= 0) return false;
                if (px < py) { n = new Vector2(d.x < 0 ? -1 : 1, 0); depth = px; }
                else { n = new Vector2(0, d.y < 0 ? -1 : 1); depth = py; }
                return true;
            }
            if (ca != null && bb != null) return CircleBox(ca, bb, out n, out depth);
            if (ba != null && cb != null)
            {
                bool hit = CircleBox(cb, ba, out n, out depth);
                n = -n;
                return hit;
            }
            // Every other pair, such as polygon, edge or capsule colliders, never overlaps in this
            // stub. Unity tests those shapes too.
            return false;
        }

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b, out Vector2 n, out float depth)
        {
            Vector2 p = c.Center, bc = b.Center, h = b.HalfSize;
            float r = c.WorldRadius;
            Vector2 d = p - bc;
            Vector2 closest = new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
            n = Vector2.up; depth = 0;
            if (closest != d)
            {
                Vector2 away = d - closest;
                float dist = away.magnitude;
                if (dist >= r) return false;
                n = away / dist;
                depth = r - dist;
                return true;
            }
            float px = h.x - Mathf.Abs(d.x), py = h.y - Mathf.Abs(d.y);
            if (px < py) { n = new Vector2(d.x < 0 ? -1 : 1, 0); depth = px + r; }
            else { n = new Vector2(0, d.y < 0 ? -1 : 1); depth = py + r; }
            return true;
        }
    }
}
