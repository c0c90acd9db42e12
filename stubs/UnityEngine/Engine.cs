/*
 * Stand-in for the Unity engine's object model (namespace UnityEngine): GameObject, Component,
 * Transform, Behaviour, MonoBehaviour, Object.Instantiate, coroutines, the frame loop and scene
 * loading (UnityEngine.SceneManagement). It is not the engine: it does only what the game's scripts
 * ask of it. The host program builds each scene's objects and calls Engine.Frame once a frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        public override string ToString()
        {
            // Gives the bare name, where Unity's Object.ToString adds the type in brackets after
            // it.
            return name;
        }

        internal object CloneMembers()
        {
            return MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            if (register)
            {
                Engine.Register(this);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Engine.ActiveChanged(this);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            if (component is Transform newTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                Transform old = transform;
                components.Remove(old);
                Attach(newTransform);
                newTransform.CopyFrom(old);
                return newTransform;
            }
            Attach(component);
            Engine.Added(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t)
            {
                transform = t;
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus the local one, with no parent rotation
            // or scale applied, unlike Unity's Transform.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            position = world;
            if (was != gameObject.activeInHierarchy)
            {
                Engine.ActiveChanged(gameObject);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        internal void SetParentSilently(Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        internal void CopyFrom(Transform other)
        {
            parentTransform = other.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(other)] = this;
            }
            children.AddRange(other.children);
            localPosition = other.localPosition;
            localScale = other.localScale;
        }

        public IEnumerator<Transform> GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, which Unity does when a
        /// behaviour's enabled flag changes.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    /// <summary>
    /// The frame loop: lifecycle messages found by name (private ones too), coroutines, time and scene
    /// changes. The host hands it a scene builder and calls Frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static string sceneToLoad;
        internal static bool pausePending;

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> sceneBuilder;

        public static string SceneName { get; private set; }

        public static int FrameCount { get; private set; }

        /// <summary>Exceptions that messages and coroutines threw; the engine logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToList(); }
        }

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        /// <summary>Takes an object and its children out of the scene: an asset to instantiate from.</summary>
        public static void MakePrefab(GameObject gameObject)
        {
            foreach (GameObject child in Hierarchy(gameObject))
            {
                child.isPrefab = true;
                objects.Remove(child);
            }
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                list.AddRange(list[i].transform.children.Select(c => c.gameObject));
            }
            return list;
        }

        private static bool Live(GameObject gameObject)
        {
            return !building && !gameObject.isPrefab;
        }

        internal static void Added(Component component)
        {
            if (Live(component.gameObject) && component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        internal static void ActiveChanged(GameObject root)
        {
            if (!Live(root))
            {
                return;
            }
            foreach (GameObject gameObject in Hierarchy(root))
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (gameObject.activeInHierarchy)
                    {
                        Wake(behaviour);
                    }
                    else
                    {
                        // Coroutines stop, but no OnDisable is sent, which Unity sends to
                        // behaviours whose object goes inactive.
                        behaviour.StopAllCoroutines();
                    }
                }
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        public static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, args));
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                errors.Add(inner);
                Console.Error.WriteLine("error: " + inner);
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutine.frame = FrameCount;
            Guard(() =>
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                // Only WaitForSeconds delays. Any other value, including WaitForEndOfFrame or a
                // nested Coroutine, resumes on the next frame, whereas Unity runs
                // WaitForEndOfFrame late in the same frame and waits for a yielded Coroutine to
                // finish.
                coroutine.wakeAt = wait == null ? 0 : Time.now + wait.seconds - 1e-6;
            });
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        /// <summary>Unloads the current scene and builds the named one through sceneBuilder.</summary>
        public static void Load(string name)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken))
            {
                Send(behaviour, "OnDestroy");
            }
            objects.Clear();
            coroutines.Clear();
            SceneName = name;
            Console.WriteLine("scene " + name);
            building = true;
            try
            {
                sceneBuilder(name);
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
        }

        internal static void RequestLoad(string name)
        {
            sceneToLoad = name;
        }

        /// <summary>One frame: Start where due, Update, coroutines, then the end-of-frame work.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awoken && !behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled)
                {
                    // Only Start and Update are sent each frame; Unity also sends FixedUpdate and
                    // LateUpdate, which never run here.
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && coroutine.frame < FrameCount && coroutine.wakeAt <= Time.now)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
            FrameCount++;
            Time.now += Time.deltaTime;
            Input.Clear();
            if (pausePending)
            {
                pausePending = false;
                foreach (bool paused in new[] { true, false })
                {
                    foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.isActiveAndEnabled))
                    {
                        Send(behaviour, "OnApplicationPause", paused);
                    }
                }
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        /// <summary>Copies an object with its components and children; references inside the copy point at the copies.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneObject(source, null, map);
            foreach (Object value in map.Values.ToList())
            {
                if (value is Component component)
                {
                    Remap(component, map);
                }
            }
            copy.transform.localPosition = source.transform.position;
            ActiveChanged(copy);
            return map[original];
        }

        private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Only a prefab root gets the (Clone) suffix; Unity appends it to the root of every
            // instantiated copy, whether made from an asset or from a scene object.
            GameObject copy = new GameObject(parent == null && source.isPrefab ? source.name + "(Clone)" : source.name, true);
            map[source] = copy;
            copy.SetActiveSilently(source.activeSelf);
            foreach (Component component in source.components)
            {
                // MemberwiseClone copies every field shallowly, private and non-serialized ones
                // too, so lists stay shared with the original; Unity's Instantiate copies only
                // serialized fields and gives each copy its own lists.
                Component clone = (Component)component.CloneMembers();
                if (clone is Transform t)
                {
                    t.children = new List<Transform>();
                }
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.Attach(clone);
                map[component] = clone;
            }
            copy.transform.SetParentSilently(parent);
            foreach (Transform child in source.transform.children)
            {
                CloneObject(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Delegate handler && handler.Target is Object target && map.TryGetValue(target, out Object copyTarget))
                    {
                        // A button's handler on a component inside the copy goes to the copy's component.
                        field.SetValue(component, Delegate.CreateDelegate(handler.GetType(), copyTarget, handler.Method));
                    }
                    else if (value is Array array && array.Cast<object>().Any(e => e is Object eo && map.ContainsKey(eo)))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object element && map.TryGetValue(element, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the current scene's objects go and the named scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}
