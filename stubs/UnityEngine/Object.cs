// Stand-in for UnityEngine.Object: names, Destroy at the end of the frame, a destroyed object equals null,
// Instantiate clones a GameObject tree and points references inside the tree at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId = 1;
        private readonly int _id = _nextId++;
        internal bool destroyed;

        public string name { get; set; }

        public int GetInstanceID() => _id;

        /// <summary>
        /// Gives only the name, while Unity's ToString adds the type in parentheses, as "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => _id;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f) EngineLoop.After(t, () => Destroy(obj));
            else EngineLoop.DestroyAtEndOfFrame(obj);
        }

        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        /// <summary>
        /// A child object or one of its components marks its whole root as kept here, while Unity
        /// applies DontDestroyOnLoad only to root GameObjects and their components and logs a
        /// warning for anything else.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.scene = SceneManagement.Scene.DontDestroy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            // Only GameObjects and their components are searched, so a ScriptableObject or other
            // loaded asset is never found here, while Unity's FindObjectsOfType also returns
            // loaded objects of those types.
            foreach (GameObject go in GameObject.All.ToList())
            {
                if (!go || go.IsAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t && (includeInactive || !(c is Behaviour b) || b.enabled)) found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Clone(original, parent, null, null, worldPositionStays);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, position, rotation);

        public static Object Instantiate(Object original) => Clone(original, null, null, null);

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays = false)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                CopySerialized(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            // Any Object that is not a ScriptableObject, GameObject or Component fails this cast
            // with an InvalidCastException here, while Unity can also clone other Object types,
            // such as materials.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            using (EngineLoop.DeferAwake())
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null && worldPositionStays) t.SetParent(parent, true);
                else if (parent != null)
                {
                    t.SetParent(parent, false);
                    t.localPosition = source.transform.localPosition;
                    t.localRotation = source.transform.localRotation;
                }
                else
                {
                    t.SetParent(null, false);
                    t.localPosition = source.transform.position;
                    t.localRotation = source.transform.rotation;
                    t.localScale = source.transform.localScale;
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
                foreach (var pair in map)
                    if (pair.Key is Component) CopySerialized(pair.Key, pair.Value, map);
            }
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = c.GetType() == typeof(Transform) ? go.transform : go.AddComponentUnsafe(c.GetType(), c is Transform);
                if (c is Transform tc) go.transform.CopyLocal(tc);
                else EngineLoop.Added(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.Children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
            => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
               && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)));

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>As Unity's serializer leaves them: a serialized string, array, list or [Serializable] class field is
        /// never null.</summary>
        internal static void InitSerialized(object obj, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute))
                         && t.Namespace?.StartsWith("System") != true && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(t);
                    InitSerialized(value, depth + 1);
                    f.SetValue(obj, value);
                }
            }
        }

        private static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Transform || from is GameObject) return;
            foreach (FieldInfo f in Fields(from.GetType()))
                if (IsSerialized(f) && f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Behaviour))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            Type type = value.GetType();
            // Structs and classes without [Serializable] are handed back as they are. An Object
            // reference held inside a serializable struct keeps pointing into the original tree
            // instead of at the clone. A field of an unserialized type, such as a Dictionary, ends
            // up sharing the original's instance. Unity remaps references inside structs, and it
            // never copies fields it does not serialize.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute)) || type.IsGenericType) return value;
            object clone = Activator.CreateInstance(type, true);
            CopySerialized(value, clone, map);
            return clone;
        }
    }
}
