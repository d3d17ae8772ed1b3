// Stand-in for the Unity player loop (not Unity itself): the host that loads a scene, runs its
// frames of 1/60 s, steps the 2D physics and hands on the typed commands.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1 / 60f;
        // While a scene is built, no Awake runs; it runs for the whole scene once it stands.
        internal static bool Loading;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        class Routine
        {
            public IEnumerator Body;
            public System.Func<bool> Alive;
            public float Until;
        }

        /// <summary>Destroys the scene that stands and builds the named one.</summary>
        public static void Open(string sceneName)
        {
            foreach (GameObject g in GameObject.Scene.ToArray())
            {
                g.DestroyNow();
            }
            routines.Clear();
            contacts.Clear();
            Loading = true;
            SceneManager.Builders[sceneName]();
            Loading = false;
            foreach (GameObject g in GameObject.Scene.Where(g => g.transform.parent == null).ToArray())
            {
                Wake(g);
            }
        }

        /// <summary>Makes a built object an asset: it leaves the scene and never runs itself.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.asset = true;
            foreach (GameObject part in Hierarchy(g))
            {
                GameObject.Scene.Remove(part);
            }
            return g;
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / Step); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Unlike Unity, each frame is a fixed 1/60 s times timeScale, and no FixedUpdate,
            // LateUpdate, OnEnable or OnDisable is ever sent.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Begin(behaviour);
            }
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Begin(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                Advance(routine);
            }
            Input.down.Clear();
            Input.up.Clear();
            if (SceneManager.pending != null)
            {
                string sceneName = SceneManager.pending;
                SceneManager.pending = null;
                Open(sceneName);
            }
        }

        /// <summary>Clicks the button on the active object of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            button?.onClick.Invoke();
            return button != null;
        }

        public static void Press(bool held)
        {
            Input.mouse = held;
        }

        public static void Key(KeyCode key, bool down)
        {
            (down ? Input.down : Input.up).Add(key);
        }

        internal static void Wake(GameObject g)
        {
            if (Loading)
            {
                return;
            }
            foreach (GameObject part in Hierarchy(g).Where(part => part.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in part.Components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        /// <summary>Runs a coroutine up to its first yield, then on in later frames while it is alive.</summary>
        internal static void Run(IEnumerator body, System.Func<bool> alive)
        {
            Routine routine = new Routine { Body = body, Alive = alive };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void Later(float seconds, System.Action action)
        {
            Run(After(seconds, action), () => true);
        }

        static IEnumerator After(float seconds, System.Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        static void Advance(Routine routine)
        {
            if (!routine.Alive())
            {
                routines.Remove(routine);
            }
            else if (Time.time >= routine.Until)
            {
                if (!routine.Body.MoveNext())
                {
                    routines.Remove(routine);
                }
                else if (routine.Body.Current is WaitForSeconds wait)
                {
                    routine.Until = Time.time + wait.seconds;
                }
            }
        }

        // Start runs once, before the object's first physics step and Update, while it is active.
        static bool Begin(MonoBehaviour behaviour)
        {
            if (!behaviour.Running)
            {
                return false;
            }
            if (!behaviour.started)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            return true;
        }

        static void Physics()
        {
            List<GameObject> live = GameObject.Scene.Where(g => g.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && b.bodyType == RigidbodyType2D.Dynamic))
            {
                // Unlike Unity, a Dynamic body gets no gravity here: it moves only by its
                // velocity.
                body.transform.Move(body.velocity * Time.deltaTime);
            }
            List<Collider2D> colliders = live.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            contacts.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            foreach (Collider2D mover in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (Collider2D other in colliders.Where(c => c != mover))
                {
                    // Unlike Unity, each collider is a circle and any overlap sends
                    // OnTriggerEnter2D whether or not a collider is a trigger; two objects that
                    // both have a Rigidbody2D each hear of one touch twice.
                    float reach = (mover.radius * mover.transform.lossyScale.x) + (other.radius * other.transform.lossyScale.x);
                    if ((mover.transform.position - other.transform.position).magnitude >= reach)
                    {
                        contacts.Remove((mover, other));
                    }
                    else if (contacts.Add((mover, other)))
                    {
                        // The touched object hears of it first, then the moving one.
                        Touch(other.gameObject, mover);
                        Touch(mover.gameObject, other);
                    }
                }
            }
        }

        static void Touch(GameObject g, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in g.Components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, "OnTriggerEnter2D", other);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.Scene.SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(child => Hierarchy(child.gameObject)));
        }

        // Awake, Start, Update and OnTriggerEnter2D are found by name, private or public, as Unity does.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
        }
    }
}
