// Stand-in for UnityEngine (Unity engine): Collision2D, ContactPoint2D and RaycastHit2D, the data of 2D contacts and ray hits.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        /// <summary>Points out of the other collider's face toward this object.</summary>
        public Vector2 normal { get; internal set; }
        /// <summary>The incoming (other) collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>This object's collider.</summary>
        public Collider2D otherCollider { get; internal set; }
        public float separation { get; internal set; }
    }

    public class Collision2D
    {
        internal ContactPoint2D[] m_Contacts = new ContactPoint2D[0];

        /// <summary>The other collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>This object's collider.</summary>
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Vector2 relativeVelocity { get; internal set; }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = Mathf.Min(contacts.Length, m_Contacts.Length);
            for (int i = 0; i < n; i++) contacts[i] = m_Contacts[i];
            return n;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }

    }
}
