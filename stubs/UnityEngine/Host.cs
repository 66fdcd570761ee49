// Stand-in for Unity, which cannot run here: the scene and its frames (Start, Update, coroutines, 2D
// contacts, the destroy queue), Instantiate, scene loading, and the small surface through which the
// host (Player/ and the tests) drives it: a frame of a given length, scene builders, prefabs,
// resources, the pointer, a mouse button, a key and an inspector button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static List<Component> pendingAwake;
        private static double clock;
        private static int frame;
        internal static Vector3 pointer;
        internal static int mouseButton = -1;
        internal static KeyCode? key;
        internal static string button;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static void AddResource(string path, Object asset) => resources[path] = asset;

        // A prefab stays out of the scene: never found, never updated, only instantiated.
        public static void MarkPrefab(GameObject prefab)
        {
            foreach (GameObject go in prefab.Descendants())
            {
                go.prefab = true;
                objects.Remove(go);
            }
        }

        public static void SetPointer(Vector3 worldPoint) => pointer = worldPoint;

        // Pressed for the next frame only.
        public static void PressMouse(int mouseButton) => Host.mouseButton = mouseButton;

        public static void PressKey(KeyCode key) => Host.key = key;

        // Draws the custom inspector of each script on the object, with the named button pressed.
        public static void Inspect(GameObject target, string buttonText)
        {
            button = buttonText;
            foreach (Component component in target.components.ToList())
            {
                foreach (Type type in component.GetType().Assembly.GetTypes())
                {
                    if (type.GetCustomAttribute<CustomEditor>()?.inspectedType == component.GetType())
                    {
                        Editor editor = (Editor)Activator.CreateInstance(type);
                        editor.target = component;
                        Guard(editor.OnInspectorGUI);
                    }
                }
            }
            button = null;
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Live().Where(Alive))
            {
                StartOnce(behaviour);
            }
            foreach (MonoBehaviour behaviour in Live().Where(Alive))
            {
                StartOnce(behaviour);
                // Only Start and Update are ever called on scripts here; unlike Unity, no
                // FixedUpdate, LateUpdate or OnGUI is sent.
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // A coroutine ends here only when its owner is destroyed. In Unity, deactivating
                // the owner's GameObject also stops it, which this stub does not do.
                if (!coroutine.owner)
                {
                    coroutine.done = true;
                }
                else if (!coroutine.done && coroutine.steppedFrame != frame && Ready(coroutine))
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            Contacts();
            foreach (Object obj in destroyQueue.ToList())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            mouseButton = -1;
            key = null;
        }

        // The frame's list is taken once; Alive is checked again at each call, since an earlier script
        // may have disabled or destroyed a later one.
        private static List<MonoBehaviour> Live() =>
            objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        private static bool Alive(Behaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static void StartOnce(MonoBehaviour behaviour)
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        internal static void Call(Component component, string method, params object[] arguments)
        {
            if (!methods.TryGetValue((component.GetType(), method), out MethodInfo info))
            {
                info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(component.GetType(), method)] = info;
            }
            if (info != null)
            {
                Guard(() => info.Invoke(component, arguments));
            }
        }

        // An exception from a script is printed and the frame goes on.
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        // During a scene load Awake waits until the whole scene is built; otherwise it runs at once.
        internal static void Awake(Component component)
        {
            if (pendingAwake != null)
            {
                pendingAwake.Add(component);
            }
            else
            {
                Call(component, "Awake");
            }
        }

        internal static void Load(string name)
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent is null && !go.kept).ToList())
            {
                Remove(go);
            }
            pendingAwake = new List<Component>();
            builders[name]();
            List<Component> built = pendingAwake;
            pendingAwake = null;
            // Awake runs for every built component, whether its GameObject is active or not. Unity
            // instead holds Awake back until an inactive object is first activated.
            foreach (Component component in built.Where(c => !c.gameObject.prefab))
            {
                Call(component, "Awake");
            }
        }

        /// <summary>
        /// Removal sends no OnDisable or OnDestroy to the scripts, unlike Unity, which calls
        /// OnDestroy on the scripts it destroys.
        /// </summary>
        internal static void Remove(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            if (!(obj is GameObject gameObject))
            {
                obj.destroyed = true;
                return;
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (GameObject go in gameObject.Descendants().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
        }

        // A deep copy; fields that point into the original's hierarchy point at the copy's counterparts.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> counterparts = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, counterparts);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<Component> copied = counterparts.Keys.OfType<Component>().Where(c => !(c is Transform)).ToList();
            foreach (Component from in copied)
            {
                for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(from);
                        // Every field is copied, private and non-serialized ones included, and a
                        // list or array is shared by reference. Unity copies only serialized
                        // fields and gives the clone its own arrays and lists.
                        field.SetValue(counterparts[from], value is Object o && counterparts.TryGetValue(o, out Object counterpart) ? counterpart : value);
                    }
                }
            }
            foreach (Component from in copied)
            {
                Awake((Component)counterparts[from]);
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> counterparts)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            counterparts[original] = copy;
            counterparts[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                counterparts[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, counterparts).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            Step(coroutine);
            if (!coroutine.done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.steppedFrame = frame;
            bool more = false;
            Guard(() => more = coroutine.routine.MoveNext());
            coroutine.done = !more;
            coroutine.wakeAt = more && coroutine.routine.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        // WaitForSeconds counts scaled time; a small margin absorbs the rounding of summed frames.
        private static bool Ready(Coroutine coroutine) =>
            coroutine.routine.Current is Coroutine inner ? inner.done : clock + 1e-6 >= coroutine.wakeAt;

        // Pairs of enabled boxes that overlap, where at least one side has a Rigidbody2D.
        private static void Contacts()
        {
            List<BoxCollider2D> boxes = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool first = !touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first)
                        {
                            Send(a, b, "OnTriggerEnter2D");
                        }
                        Send(a, b, "OnTriggerStay2D");
                    }
                    else if (first)
                    {
                        // Only a solid pair's first contact is sent here. Unity also sends
                        // OnCollisionStay2D and OnCollisionExit2D, which this stub never does.
                        Message(a, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Message(b, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(pair => !now.Contains(pair)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, b, "OnTriggerExit2D");
                }
            }
            touching = now;
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            // Only positions and sizes are compared here, with no collider offset and no transform
            // scale or rotation, all of which Unity's physics take into account.
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            Message(a, message, b);
            Message(b, message, a);
        }

        private static void Message(Component receiver, string message, object argument)
        {
            if (receiver)
            {
                foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(behaviour, message, argument);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int steppedFrame;
        internal double wakeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at once, inside this call; in Unity, LoadScene finishes loading in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
