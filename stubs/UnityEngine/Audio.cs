// Stand-in for UnityEngine.AudioSource and AudioClip: nothing is heard; a source keeps its settings and plays for its
// clip's length (in unscaled time) unless it loops. AudioClip.Create makes a placeholder clip of the given length.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool _playing;
        private float _until, _oneShotUntil;

        public bool isPlaying => (_playing && (loop || Time.unscaledTime < _until)) || Time.unscaledTime < _oneShotUntil;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _playing = clip != null;
            if (_playing) _until = Time.unscaledTime + clip.length;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
            else if (isActiveAndEnabled) _oneShotUntil = Math.Max(_oneShotUntil, Time.unscaledTime + clip.length);
        }

        public void Stop()
        {
            _playing = false;
            _oneShotUntil = 0f;
        }
    }
}
