// Stand-in for Unity's physics, renderer and speaker parts (not Unity itself). Renderers only hold
// their data; a source that plays says so on standard output.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    /// <summary>A Dynamic body moves by its velocity each frame; a Kinematic one stays put.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
            }
        }
    }

    /// <summary>A circle: radius times the object's scale.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class LineRenderer : Component
    {
        public int positionCount;
        public Vector3[] positions;

        public void SetPositions(Vector3[] positions)
        {
            this.positions = positions;
        }
    }

    public class TrailRenderer : Component
    {
        public float time;
    }

    public class ParticleSystem : Component
    {
        private Color color;

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;

            public Color startColor
            {
                get { return system.color; }
                set { system.color = value; }
            }
        }
    }

    /// <summary>A disabled source, or one on an inactive object, plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                System.Console.WriteLine("[sound] " + gameObject.name);
            }
        }

        public void Stop()
        {
        }
    }
}
