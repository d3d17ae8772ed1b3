// Stand-in for the Unity engine (not Unity itself): objects, components and their life, just enough
// for the game's scripts to run as they would in the editor's player.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Clones a GameObject with its children and components. A field that points into the
        /// original's hierarchy points at the clone's part.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // Unlike Unity, which adds (Clone) to the root copy's name, each copy here keeps its
            // original's name.
            GameObject copy = Copy(original.transform, null, map);
            foreach (Object part in map.Values)
            {
                for (System.Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is Object value && map.TryGetValue(value, out Object own))
                        {
                            field.SetValue(part, own);
                        }
                    }
                }
            }
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(Transform original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.gameObject.name) { tag = original.gameObject.tag, active = original.gameObject.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.localPosition;
            copy.transform.localScale = original.localScale;
            copy.transform.angle = original.angle;
            map[original.gameObject] = copy;
            map[original] = copy.transform;
            foreach (Component part in original.gameObject.Components)
            {
                if (part is Transform)
                {
                    continue;
                }
                // Unlike Unity, which copies serialized arrays and lists, this shallow clone
                // shares them with the original.
                Component clone = (Component)part.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.Components.Add(clone);
                map[part] = clone;
            }
            foreach (Transform child in original.children)
            {
                Copy(child, copy.transform, map);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t)
        {
            // A component passed here fails the cast, unlike Unity, which destroys just that
            // component.
            Engine.Later(t, () => ((GameObject)obj).DestroyNow());
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene; prefabs and other assets are not in it.
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Components.Add(transform);
            Scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            Components.Add(part);
            Engine.Wake(this);
            return part;
        }

        public T GetComponent<T>() where T : class
        {
            return Components.Find(part => part is T) as T;
        }

        /// <summary>The active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        internal void DestroyNow()
        {
            destroyed = true;
            Scene.Remove(this);
            transform.SetParent(null);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal bool Running => enabled && gameObject.activeInHierarchy;

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            // Unlike Unity, where disabling a behaviour leaves its coroutines running, here
            // disabling it stops them for good, as deactivating its object does.
            Engine.Run(routine, () => Running);
        }
    }
}
