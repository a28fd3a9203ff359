// Stand-in for the Unity engine's 2D physics types. Nothing is simulated: the host builds the
// contacts and delivers them with SendMessage; a Rigidbody2D's position is its transform's x, y.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Behaviour { }

    public struct ContactPoint2D
    {
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }
        public Collision2D(GameObject other, ContactPoint2D contact) { gameObject = other; contacts = new[] { contact }; }
        public ContactPoint2D GetContact(int index) => contacts[index];
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>
        /// This only adds the pair, and nothing removes it; Unity's IgnoreCollision also takes a
        /// flag that turns the pair back on.
        /// </summary>
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Add((collider1, collider2));
        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) =>
            ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));
    }
}
