// Stand-in for UnityEngine (Unity engine): Rigidbody2D. Moves its transform by its velocity each physics step.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Static = 2 }

    public class Rigidbody2D : Component
    {
        [SerializeField] private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [System.NonSerialized] private Vector2 m_Velocity;
        [System.NonSerialized] private float m_AngularVelocity;

        public Rigidbody2D() { Physics2D.Register(this); }

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
        public RigidbodyType2D bodyType { get { return m_BodyType; } set { m_BodyType = value; } }
    }
}
