// Stand-in for the Unity engine: plain 2D physics with boxes that are scaled but not rotated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionY = 2 }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1, mass = 1;
        [NonSerialized] internal Vector2? target;

        // An impulse: the velocity changes by force / mass.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);

        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The body it belongs to: on its object or above it.
        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t is not null; t = t.parentTransform)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal (Vector2 min, Vector2 max) bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(offset, s);
                float w = Math.Abs(size.x * s.x) / 2, h = Math.Abs(size.y * s.y) / 2;
                return (new Vector2(c.x - w, c.y - h), new Vector2(c.x + w, c.y + h));
            }
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;
        public readonly GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal Collision2D(Collider2D other)
        {
            collider = other;
            gameObject = other.body?.gameObject ?? other.gameObject;
        }
    }

    internal static class Physics2D
    {
        const float gravity = -9.81f;
        internal static List<(BoxCollider2D a, BoxCollider2D b, bool trigger)> touching = new List<(BoxCollider2D, BoxCollider2D, bool)>();

        internal static void Simulate()
        {
            var all = Engine.objects.SelectMany(o => o.components).ToList();
            var boxes = all.OfType<BoxCollider2D>().Where(c => c.enabled).Select(c => (box: c, body: c.body)).ToList();
            var floors = boxes.Where(x => !x.box.isTrigger && x.body is null).Select(x => x.box.bounds).ToList();
            foreach (var rb in all.OfType<Rigidbody2D>()) Move(rb, boxes, floors);

            // Boxes that overlap, where at least one has a body and they do not share it.
            var now = new List<(BoxCollider2D a, BoxCollider2D b, bool trigger)>();
            var bounds = boxes.Select(x => x.box.bounds).ToList();
            // Any overlap with a body counts here, Kinematic bodies included; Unity by default
            // reports no contacts between a Kinematic body and another Kinematic body or a
            // collider with no body, though triggers still fire.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (!ReferenceEquals(boxes[i].body, boxes[j].body) && Overlap(bounds[i], bounds[j]))
                        now.Add((boxes[i].box, boxes[j].box, boxes[i].box.isTrigger || boxes[j].box.isTrigger));
            // What leaves is told first, then what stays or comes.
            foreach (var c in touching.Where(c => !now.Contains(c)).ToList()) Tell(c, "Exit");
            foreach (var c in now) Tell(c, touching.Contains(c) ? "Stay" : "Enter");
            touching = now;
        }

        static void Move(Rigidbody2D rb, List<(BoxCollider2D box, Rigidbody2D body)> boxes, List<(Vector2 min, Vector2 max)> floors)
        {
            var t = rb.transform;
            if (rb.target is Vector2 p)
            {
                t.position = new Vector3(p.x, p.y, t.position.z);
                rb.target = null;
            }
            if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity.y += gravity * rb.gravityScale * Engine.step;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
            if (rb.velocity.x == 0 && rb.velocity.y == 0) return;
            t.position += (Vector3)rb.velocity * Engine.step;
            if (rb.bodyType != RigidbodyType2D.Dynamic) return;

            // A Dynamic body that comes down on a floor (a solid box with no body) stops on it.
            foreach (var own in boxes.Where(x => !x.box.isTrigger && ReferenceEquals(x.body, rb)))
                foreach (var (f0, f1) in floors)
                {
                    var (a0, a1) = own.box.bounds;
                    // Only floors are resolved, and only upward onto their top; Unity's solver
                    // also pushes bodies out sideways and keeps Dynamic bodies apart from each
                    // other and from Kinematic ones.
                    if (a0.x < f1.x && f0.x < a1.x && a0.y < f1.y && f0.y < a1.y && a0.y + a1.y >= f0.y + f1.y)
                    {
                        t.position += new Vector3(0, f1.y - a0.y, 0);
                        rb.velocity = new Vector2(0, 0);
                    }
                }
        }

        // Touching counts as overlapping, so a body resting on a floor stays in contact.
        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
            => a.min.x <= b.max.x + 1e-4f && b.min.x <= a.max.x + 1e-4f && a.min.y <= b.max.y + 1e-4f && b.min.y <= a.max.y + 1e-4f;

        static void Tell((BoxCollider2D a, BoxCollider2D b, bool trigger) c, string phase)
        {
            string name = (c.trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            if (!c.a.gone) Engine.Send(c.a.gameObject, name, c.trigger ? (object)c.b : new Collision2D(c.b));
            if (!c.b.gone) Engine.Send(c.b.gameObject, name, c.trigger ? (object)c.a : new Collision2D(c.a));
        }
    }
}
