// Stand-in for Unity's 2D physics (UnityEngine): a body moved each frame by Physics2D. Not Unity's code.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool simulated = true;

        internal bool Dynamic { get { return simulated && !isKinematic; } }
    }
}
