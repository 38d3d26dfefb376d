// Stand-in for UnityEngine's Renderer, SkinnedMeshRenderer, Material, Shader and ParticleSystem: nothing is drawn; they
// keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// This is a plain field. Unlike Unity, reading it does not create a per-renderer copy of
        /// the shared material.
        /// </summary>
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object { }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!Ids.TryGetValue(name, out int id)) Ids[name] = id = Ids.Count + 1;
            return id;
        }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;

        public bool isStopped => !_playing;

        public void Play() => _playing = true;

        public void Stop() => _playing = false;
    }
}
