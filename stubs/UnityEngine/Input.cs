// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: the host sets axes, keys, the mouse and touches
// (stand-in API: SetAxis, SetKey, SetMouse, SetTouches); a Down or Up lasts the one frame that follows the change.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { M = 109, P = 112 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        private static readonly Dictionary<KeyCode, (bool held, int frame)> Keys = new Dictionary<KeyCode, (bool, int)>();
        private static (bool held, int frame) _mouse = (false, -1);
        private static Touch[] _touches = new Touch[0];
        private static int _touchFrame;

        public static Vector3 mousePosition { get; private set; }

        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static bool GetKeyDown(KeyCode key) => Keys.TryGetValue(key, out var k) && k.held && k.frame == Time.frameCount;

        public static bool GetMouseButton(int button) => button == 0 && _mouse.held;

        public static bool GetMouseButtonDown(int button) => button == 0 && _mouse.held && _mouse.frame == Time.frameCount;

        public static bool GetMouseButtonUp(int button) => button == 0 && !_mouse.held && _mouse.frame == Time.frameCount;

        public static int touchCount => Touches().Length;

        public static Touch GetTouch(int index) => Touches()[index];

        /// <summary>In the frames after the host set them, Began touches are Stationary and Ended/Canceled ones are gone.</summary>
        private static Touch[] Touches()
            => _touchFrame == Time.frameCount ? _touches
                : _touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    .Select(t => new Touch { position = t.position, phase = t.phase == TouchPhase.Began ? TouchPhase.Stationary : t.phase }).ToArray();

        /// <summary>Stand-in API: the value GetAxis returns for the axis until set again.</summary>
        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;

        /// <summary>Stand-in API: presses or releases a key; GetKeyDown is true in the next frame.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (!Keys.TryGetValue(key, out var k) || k.held != held) Keys[key] = (held, Time.frameCount);
        }

        /// <summary>Stand-in API: moves the mouse and presses or releases its left button.</summary>
        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            if (_mouse.held != held) _mouse = (held, Time.frameCount);
        }

        /// <summary>Stand-in API: the touches of the next frame; the mouse position follows the first, as Unity's does.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            if (touches.Length > 0) mousePosition = touches[0].position;
            _touches = touches;
            _touchFrame = Time.frameCount;
        }

        internal static void Reset()
        {
            Axes.Clear();
            Keys.Clear();
            _mouse = (false, -1);
            _touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
