// Stand-in for UnityEngine.GameObject: active state, tag and layer, components, Find, FindWithTag, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        private string _tag = "Untagged";

        public Transform transform { get; private set; }
        public int layer { get; set; }
        internal Scene sceneField;
        public Scene scene { get => transform.root.gameObject.sceneField; internal set => transform.root.gameObject.sceneField = value; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool awake)
        {
            this.name = name;
            All.Add(this);
            transform = new Transform();
            Attach(transform);
            sceneField = SceneManager.GetActiveScene();
        }

        public string tag
        {
            get => _tag;
            set
            {
                if (!Tags.IsDefined(value)) throw new UnityException("Tag: " + value + " is not defined.");
                _tag = value;
            }
        }

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy => activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsAsset => transform.root.gameObject.scene == Scene.Assets;

        public bool CompareTag(string tag)
        {
            if (!Tags.IsDefined(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            EngineLoop.ActivationChanged(this);
        }

        private void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        internal Component AddComponentUnsafe(Type type, bool replacesTransform)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            InitSerialized(c);
            if (replacesTransform)
            {
                c.gameObjectField = this;
                ((Transform)c).TakeOver(transform);
                components[components.IndexOf(transform)] = c;
                transform = (Transform)c;
                return c;
            }
            Attach(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            foreach (var req in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                foreach (Type r in req.Types)
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            Component c = AddComponentUnsafe(type, typeof(Transform).IsAssignableFrom(type));
            EngineLoop.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.Children) Collect(child.gameObject, found, includeInactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// includeInactive is ignored here, so components on inactive ancestors are always
        /// returned. Unity leaves them out unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    received |= EngineLoop.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in All.Where(g => g && g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy && !g.IsAsset))
                {
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return All.FirstOrDefault(g => g && g.name == name && g.activeInHierarchy && !g.IsAsset);
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            if (!Tags.IsDefined(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
            return All.Where(g => g && g.tag == tag && g.activeInHierarchy && !g.IsAsset).ToArray();
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
