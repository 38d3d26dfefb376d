// Stand-in for UnityEngine.ScriptableObject: a data asset; Resources.Load reads one from JSON.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>
        /// An abstract type makes this throw, unlike Unity, which logs an error and returns null.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            InitSerialized(so);
            so.name = "";
            ScriptableMessages(so, "Awake");
            ScriptableMessages(so, "OnEnable");
            return so;
        }

        internal static void ScriptableMessages(ScriptableObject so, string message)
            => so.GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                ?.Invoke(so, null);
    }
}
