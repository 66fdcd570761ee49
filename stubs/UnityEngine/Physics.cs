// Stand-in for Unity, which cannot run here: the ray against the map's mesh, and the 2D boxes whose
// overlaps the frame turns into trigger and collision messages. No forces; nothing moves by itself.
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public abstract class Collider : Component
    {
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        // A ray along +z hits the mesh's plane where its point lies inside the box of the world
        // vertices: the lower edges inside, the upper edges outside.
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 at = transform.position;
            float distance = at.z - ray.origin.z;
            hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, at.z) };
            return distance >= 0 && distance <= maxDistance
                && ray.origin.x >= at.x + sharedMesh.vertices.Min(v => v.x) && ray.origin.x < at.x + sharedMesh.vertices.Max(v => v.x)
                && ray.origin.y >= at.y + sharedMesh.vertices.Min(v => v.y) && ray.origin.y < at.y + sharedMesh.vertices.Max(v => v.y);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    // The box is transform.position plus or minus size / 2; scale is left out.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale { get; set; } = 1;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }
}
