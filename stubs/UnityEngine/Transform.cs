// Stand-in for Unity's Transform (not Unity itself): 2D only, a turn around z, and children that
// move and turn with their parent.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds a 2D pose whose world position, angle and scale come from walking up the parent chain.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // The turn around z in degrees.
        internal float angle;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform up;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 keep = position;
                SetParent(value);
                position = keep;
            }
        }

        internal void SetParent(Transform value)
        {
            up?.children.Remove(this);
            up = value;
            value?.children.Add(this);
        }

        internal float worldAngle => up == null ? angle : angle + up.worldAngle;
        internal Vector3 lossyScale => up == null ? localScale : Scale(localScale, up.lossyScale, false);

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + Turn(Scale(localPosition, up.lossyScale, false), up.worldAngle); }
            set { localPosition = up == null ? value : Local(value - up.position); }
        }

        /// <summary>Moves by a step given in world axes.</summary>
        internal void Move(Vector3 step)
        {
            localPosition += up == null ? step : Local(step);
        }

        Vector3 Local(Vector3 offset)
        {
            return Scale(Turn(offset, -up.worldAngle), up.lossyScale, true);
        }

        public Transform Find(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // Only the z part of the normalized axis turns, unlike Unity, which turns about any
            // axis.
            this.angle += axis.normalized.z * angle;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // xAngle and yAngle are ignored, unlike Unity.
            angle += zAngle;
        }

        public void Translate(Vector3 translation)
        {
            Move(Turn(translation, worldAngle));
        }

        static Vector3 Scale(Vector3 a, Vector3 b, bool divide)
        {
            return divide ? new Vector3(a.x / b.x, a.y / b.y, a.z / b.z) : new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * System.Math.PI / 180;
            float cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
