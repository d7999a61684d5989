// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform) and for the messages that the engine sends; written
// from the project's calls, not from the engine's source. EngineLoop is the stand-in's own host
// loop, not part of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        public static GameObject Instantiate(GameObject original, Transform parent) {
            // Keeps the original's world position under the new parent, unlike Unity, whose
            // Instantiate(original, parent) by default places the copy relative to the new parent.
            return Instantiate(original, original.transform.position, original.transform.rotation, parent);
        }
        /// <summary>
        /// Copies the hierarchy and its components' fields; a reference to a part of the original
        /// points to that part's copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (var pair in copies) {
                if (!(pair.Key is Component from) || from is Transform) continue;
                for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
                    // Copies every instance field, private and unserialized ones included, whereas
                    // Unity copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = field.GetValue(from);
                        field.SetValue(pair.Value, value is Object part && copies.TryGetValue(part, out Object partCopy) ? partCopy : value);
                    }
                }
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineLoop.Awake(copy);
            return copy;
        }
        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
            // The copy keeps the original's name, whereas Unity appends (Clone) to the name of the
            // root copy.
            GameObject copy = new GameObject(original.name) { active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform))) {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform) {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
        /// <summary>
        /// Takes effect at the end of the loop's step: OnDestroy, then the object leaves the scene.
        /// </summary>
        public static void Destroy(GameObject obj) {
            if (!EngineLoop.destroyed.Contains(obj)) EngineLoop.destroyed.Add(obj);
        }
    }

    public class GameObject : Object {
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = Add(new Transform());
            EngineLoop.scene.Add(this);
        }
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
            EngineLoop.Awake(this);
        }
        internal T Add<T>(T component) where T : Component {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T AddComponent<T>() where T : Component, new() {
            T component = Add(new T());
            EngineLoop.Awake(this);
            return component;
        }
        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
        public bool TryGetComponent<T>(out T component) {
            component = GetComponent<T>();
            return component != null;
        }
        public void SendMessage(string methodName, object value) {
            // A message that no component handles is dropped silently, unlike Unity's SendMessage,
            // which by default logs an error when there is no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) EngineLoop.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() {
            return transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject, new() {
            return new T();
        }
    }

    public class Transform : Component, IEnumerable {
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        /// <summary>
        /// A world rotation that does not follow the parent's, unlike Unity, where a child turns
        /// with its parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public Vector3 position {
            // Ignores the parent's rotation and scale: the world position is the parent's position
            // plus the local offset, whereas Unity applies the parent's full transform.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Vector3 forward => rotation.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) {
            return children[index];
        }
        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
        public IEnumerator GetEnumerator() {
            return children.ToList().GetEnumerator();
        }
        internal IEnumerable<Transform> Hierarchy() {
            return children.SelectMany(child => child.Hierarchy()).Prepend(this);
        }
    }

    /// <summary>
    /// The stand-in's own host loop, not Unity's: each step runs the pending Starts, FixedUpdate,
    /// the bodies' motion, Update, then the pending Destroys, and advances Time.
    /// </summary>
    public static class EngineLoop {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        public static bool quit;

        public static void Run(int steps) {
            for (int i = 0; i < steps && !quit; i++) {
                Each(behaviour => {
                    if (behaviour.started) return;
                    behaviour.started = true;
                    Send(behaviour, "Start");
                });
                // Exactly one FixedUpdate and one Update run per step, so a frame lasts
                // Time.fixedDeltaTime; Unity may run several FixedUpdates, or none, in a frame.
                Each(behaviour => Send(behaviour, "FixedUpdate"));
                foreach (Rigidbody body in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
                    if (body.isKinematic) continue;
                    body.velocity += Vector3.down * 9.81f * Time.fixedDeltaTime;
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                }
                Time.time += Time.fixedDeltaTime;
                Each(behaviour => Send(behaviour, "Update"));
                foreach (GameObject gone in destroyed.ToList()) {
                    foreach (Transform part in gone.transform.Hierarchy().ToList()) {
                        foreach (MonoBehaviour behaviour in part.gameObject.components.OfType<MonoBehaviour>()) {
                            if (behaviour.awoken) Send(behaviour, "OnDestroy");
                        }
                        scene.Remove(part.gameObject);
                    }
                    gone.transform.SetParent(null);
                }
                destroyed.Clear();
            }
        }
        /// <summary>
        /// Empties the scene, as loading another one does.
        /// </summary>
        public static void Clear() {
            scene.Clear();
            destroyed.Clear();
            quit = false;
            Time.time = 0;
        }
        static void Each(Action<MonoBehaviour> message) {
            foreach (MonoBehaviour behaviour in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) message(behaviour);
            }
        }
        internal static void Awake(GameObject gameObject) {
            if (!gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) {
                if (behaviour.awoken) continue;
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform) Awake(child.gameObject);
        }
        /// <summary>
        /// Calls the named method, private ones and those of base classes included.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string methodName, params object[] args) {
            Type[] types = args.Select(arg => arg.GetType()).ToArray();
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                if (method == null) continue;
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }
    }
}
