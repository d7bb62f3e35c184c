// Stands in for Unity's 2D physics: layers, line casts, bodies under gravity, boxes and trigger
// messages, with only the members that the game's scripts call. Unity itself is not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The layers' names.
    /// </summary>
    public static class LayerMask
    {
        private static string[] m_names = { "Default", "Ground" };

        public static int NameToLayer(string a_name)
        {
            return Array.IndexOf(m_names, a_name);
        }
    }

    /// <summary>
    /// What a cast met; true when it met a collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D a_hit)
        {
            return a_hit.collider != null;
        }
    }

    /// <summary>
    /// A body that moves by its velocity each frame, pulled down by gravity unless kinematic.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1.0f;
        public bool isKinematic;
    }

    /// <summary>
    /// A shape that blocks falling bodies, or, as a trigger, only reports what overlaps it.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box centred on its object.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1.0f, 1.0f);

        internal bool Overlaps(BoxCollider2D a_other)
        {
            Vector3 gap = transform.position - a_other.transform.position;
            return Math.Abs(gap.x) < (size.x + a_other.size.x) / 2.0f && Math.Abs(gap.y) < (size.y + a_other.size.y) / 2.0f;
        }
    }

    /// <summary>
    /// Casts, and the step that moves the bodies and sends the trigger messages.
    /// </summary>
    public static class Physics2D
    {
        private const float m_gravity = 9.81f;
        internal static List<(BoxCollider2D, BoxCollider2D)> m_touching = new List<(BoxCollider2D, BoxCollider2D)>();

        // The first box on a layer in the mask that the segment crosses.
        public static RaycastHit2D Linecast(Vector2 a_start, Vector2 a_end, int a_layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (BoxCollider2D box in Boxes())
            {
                if ((a_layerMask & (1 << box.gameObject.layer)) != 0 && Crosses(a_start, a_end, box))
                {
                    hit.collider = box;
                    return hit;
                }
            }
            return hit;
        }

        // Clips the segment to the box on each axis in turn.
        private static bool Crosses(Vector2 a_start, Vector2 a_end, BoxCollider2D a_box)
        {
            Vector3 centre = a_box.transform.position;
            float[] start = { a_start.x, a_start.y };
            float[] step = { a_end.x - a_start.x, a_end.y - a_start.y };
            float[] low = { centre.x - a_box.size.x / 2.0f, centre.y - a_box.size.y / 2.0f };
            float[] high = { centre.x + a_box.size.x / 2.0f, centre.y + a_box.size.y / 2.0f };
            float enter = 0.0f;
            float leave = 1.0f;
            for (int i = 0; i < 2; ++i)
            {
                if (step[i] == 0.0f)
                {
                    if (start[i] < low[i] || start[i] > high[i])
                    {
                        return false;
                    }
                    continue;
                }
                float first = (low[i] - start[i]) / step[i];
                float second = (high[i] - start[i]) / step[i];
                enter = Math.Max(enter, Math.Min(first, second));
                leave = Math.Min(leave, Math.Max(first, second));
            }
            return enter <= leave;
        }

        private static List<BoxCollider2D> Boxes()
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (GameObject found in Engine.m_objects)
            {
                BoxCollider2D box = found.GetComponent<BoxCollider2D>();
                if (box != null && found.activeInHierarchy)
                {
                    boxes.Add(box);
                }
            }
            return boxes;
        }

        internal static void Step()
        {
            List<BoxCollider2D> boxes = Boxes();
            foreach (GameObject found in Engine.m_objects.ToArray())
            {
                Rigidbody2D body = found.rigidbody2D;
                if (body != null && found.activeInHierarchy)
                {
                    Move(body, found.GetComponent<BoxCollider2D>(), boxes);
                }
            }

            // Enter on the first frame of an overlap with a trigger, stay on each later one, exit after.
            List<(BoxCollider2D, BoxCollider2D)> touching = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; ++i)
            {
                for (int j = i + 1; j < boxes.Count; ++j)
                {
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                    {
                        touching.Add((boxes[i], boxes[j]));
                    }
                }
            }
            List<(BoxCollider2D, BoxCollider2D)> before = m_touching;
            m_touching = touching;
            foreach ((BoxCollider2D, BoxCollider2D) pair in touching)
            {
                Tell(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach ((BoxCollider2D, BoxCollider2D) pair in before)
            {
                if (!touching.Contains(pair))
                {
                    Tell(pair, "OnTriggerExit2D");
                }
            }
        }

        // A falling body that would pass the top of a solid box it is over stops on it.
        private static void Move(Rigidbody2D a_body, BoxCollider2D a_box, List<BoxCollider2D> a_boxes)
        {
            float delta = Time.deltaTime;
            if (!a_body.isKinematic)
            {
                a_body.velocity.y -= m_gravity * a_body.gravityScale * delta;
            }
            Vector3 from = a_body.transform.position;
            Vector3 to = new Vector3(from.x + a_body.velocity.x * delta, from.y + a_body.velocity.y * delta, from.z);
            if (!a_body.isKinematic && a_box != null && a_body.velocity.y < 0.0f)
            {
                float half = a_box.size.y / 2.0f;
                foreach (BoxCollider2D solid in a_boxes)
                {
                    Vector3 centre = solid.transform.position;
                    float top = centre.y + solid.size.y / 2.0f;
                    if (!solid.isTrigger && solid != a_box && from.y - half >= top - 1e-4f && to.y - half < top
                        && Math.Abs(to.x - centre.x) < (a_box.size.x + solid.size.x) / 2.0f)
                    {
                        to.y = top + half;
                        a_body.velocity.y = 0.0f;
                    }
                }
            }
            a_body.transform.position = to;
        }

        private static void Tell((BoxCollider2D, BoxCollider2D) a_pair, string a_message)
        {
            Tell(a_pair.Item1.gameObject, a_message, a_pair.Item2);
            Tell(a_pair.Item2.gameObject, a_message, a_pair.Item1);
        }

        private static void Tell(GameObject a_object, string a_message, Collider2D a_other)
        {
            foreach (MonoBehaviour script in a_object.Scripts())
            {
                Engine.Send(script, a_message, a_other);
            }
        }
    }
}
