// Stand-in for UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController and the legacy Animation: nothing is
// animated; the Animator keeps its parameters. Clips are art: the scene gives an Animator a placeholder clip
// (stand-in API: AddPlaceholderClip), a trigger or bool that, after some seconds, sends a message to its GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        private class PlaceholderClip
        {
            public string parameter;
            public float seconds;
            public string message;
            public string speedParameter;
        }

        [SerializeField] private List<PlaceholderClip> _clips = new List<PlaceholderClip>();
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private float _clipStart, _clipLength;
        public float speed = 1f;
        public bool applyRootMotion;

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);

        public void SetBool(int id, bool value)
        {
            bool was = GetBool(id);
            _parameters[id] = value;
            if (value && !was) StartClips(id, false);
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));

        public void SetTrigger(int id)
        {
            _parameters[id] = true;
            StartClips(id, true);
        }

        public void SetFloat(string name, float value) => _parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _parameters[id] = value;

        /// <summary>Back to the default state: every parameter at its default.</summary>
        public void Rebind() => _parameters.Clear();

        /// <summary>Evaluates the state machine; there is none to evaluate.</summary>
        public void Update(float deltaTime) { }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        /// <summary>The placeholder clip last played; with none, the state has run to its end.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            length = _clipLength,
            normalizedTime = _clipLength <= 0f ? 1f : (Time.time - _clipStart) / _clipLength
        };

        /// <summary>Stand-in API: setting the trigger, or the bool to true, plays a clip of the given seconds (divided by
        /// speed, and by the float speedParameter when one is named and set, as a state's speed multiplier) whose end
        /// sends the message to this GameObject, if it is still active.</summary>
        public void AddPlaceholderClip(string parameter, float seconds, string message, string speedParameter = null)
            => _clips.Add(new PlaceholderClip { parameter = parameter, seconds = seconds, message = message, speedParameter = speedParameter });

        private void StartClips(int id, bool trigger)
        {
            foreach (PlaceholderClip clip in _clips)
            {
                float clipSpeed = speed * (clip.speedParameter != null && _parameters.TryGetValue(StringToHash(clip.speedParameter), out object m) ? (float)m : 1f);
                if (StringToHash(clip.parameter) != id || clipSpeed <= 0f) continue;
                if (trigger) _parameters[id] = false;
                _clipStart = Time.time;
                _clipLength = clip.seconds / clipSpeed;
                EngineLoop.After(_clipLength, () =>
                {
                    if (this && isActiveAndEnabled) gameObject.SendMessage(clip.message, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animation : Behaviour
    {
        public void Stop() { }
        public bool Play(string animation) => true;
    }
}
