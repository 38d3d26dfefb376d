// Stand-in for UnityEngine.Camera and Screen: nothing is drawn; the camera maps between world, viewport and screen
// points through its transform, field of view or orthographic size, and the screen size (Screen.SetResolution sets it).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        /// <summary>The layers it shows; kept only, as nothing is drawn.</summary>
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        private static float Aspect => (float)Screen.width / Screen.height;
        private float TanHalfFov => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (orthographic) return new Vector3(0.5f + l.x / (2f * orthographicSize * Aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
            return new Vector3(0.5f + l.x / (2f * l.z * TanHalfFov * Aspect), 0.5f + l.y / (2f * l.z * TanHalfFov), l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = 2f * pos.x / Screen.width - 1f, y = 2f * pos.y / Screen.height - 1f;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(x * orthographicSize * Aspect, y * orthographicSize, 0f), r * Vector3.forward);
            return new Ray(transform.position, r * new Vector3(x * TanHalfFov * Aspect, y * TanHalfFov, 1f));
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = width, height = height };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
