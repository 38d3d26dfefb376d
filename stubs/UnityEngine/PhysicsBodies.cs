// Stand-in for UnityEngine's Collider, BoxCollider and Rigidbody: colliders are axis-aligned boxes from
// their size and transform (world position and lossy scale); Physics steps them. Settings are fields so
// that Instantiate copies them.
namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider() => Physics.Hook();

        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => gameObjectField.GetComponentInParent<Rigidbody>(true);

        /// <summary>The world box: the local box's centre through the transform, its size times the lossy scale.</summary>
        public Bounds bounds
        {
            get
            {
                LocalBox(out Vector3 center, out Vector3 size);
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }

        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    /// <summary>Its velocity moves its transform each physics step unless it is kinematic; no gravity, no contacts.</summary>
    public class Rigidbody : Component
    {
        static Rigidbody() => Physics.Hook();

        public Vector3 linearVelocity;
        public bool isKinematic;

        public Vector3 velocity { get => linearVelocity; set => linearVelocity = value; }
    }
}
