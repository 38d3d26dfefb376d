// Stand-in for Unity's Android Java bridge, in place of the device: the activity's window's decor view records each
// performHapticFeedback constant it is asked for in AndroidDevice.HapticFeedback (stand-in API) and logs it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static readonly List<int> HapticFeedback = new List<int>();
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string _className;

        /// <summary>
        /// The arguments are ignored and no Java object is made: only the class name is kept, to
        /// route GetStatic and Call.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) => _className = className;

        public T GetStatic<T>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + _className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (_className + "." + methodName)
            {
                case "android.app.Activity.getWindow": return (T)(object)new AndroidJavaObject("android.view.Window");
                case "android.view.Window.getDecorView": return (T)(object)new AndroidJavaObject("android.view.View");
                case "android.view.View.performHapticFeedback":
                    AndroidDevice.HapticFeedback.Add((int)args[0]);
                    Debug.Log("[device] haptic feedback " + args[0]);
                    return (T)(object)true;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + methodName);
        }

        /// <summary>
        /// Disposing frees nothing here, unlike Unity, which releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
