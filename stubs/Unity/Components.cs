// Stand-in for the Unity engine (UnityEngine): the built-in components the game's scripts use. There is
// no renderer, no audio and no physics beyond the box overlaps that Engine reports as collisions.
using System.Linq;

namespace UnityEngine {
    public class Camera : Component {
        /// <summary>The camera on the object tagged "MainCamera".</summary>
        public static Camera main {
            get { return Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Rigidbody : Component {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void MovePosition(Vector3 position) { this.position = position; }
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other) {
            Vector3 d = transform.position - other.transform.position;
            return System.Math.Abs(d.x) * 2 < size.x + other.size.x && System.Math.Abs(d.y) * 2 < size.y + other.size.y
                && System.Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class ParticleSystem : Component {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class MeshRenderer : Component {
        public bool enabled = true;
    }

    public class AudioSource : Component {
        public float volume = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Collision {
        public GameObject gameObject;
    }

    /// <summary>Editor drawing: there is no editor, so nothing is drawn.</summary>
    public static class Gizmos {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
