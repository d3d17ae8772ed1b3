// Stand-in for Unity's value types and Random (not Unity itself): the operators and conversions
// the game's scripts use.
namespace UnityEngine
{
    /// <summary>
    /// Minimal vector and colour structs and a seedable random source.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? this / magnitude : this;

        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Unity gives zero for a length below about 1e-5; here any nonzero length is scaled to
        /// one.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed)
        {
            // A seed repeats System.Random's sequence, not Unity's.
            source = new System.Random(seed);
        }

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double turn = source.NextDouble() * 2 * System.Math.PI, length = System.Math.Sqrt(source.NextDouble());
                return new Vector2((float)(System.Math.Cos(turn) * length), (float)(System.Math.Sin(turn) * length));
            }
        }
    }
}
