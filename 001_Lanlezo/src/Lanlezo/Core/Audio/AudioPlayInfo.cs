/*
 * Tracks one playback started on an AudioSource and estimates when it ends from the clip length
 * plus start delay. It uses the unscaled clock, so pausing or changing the time scale does not
 * shift that estimate.
 */
using UnityEngine;

namespace Lanlezo.Core.Audio
{
    public struct AudioPlayInfo
    {
        private AudioSource _source;
        private AudioClip _clip;
        private float _finishAt;
        
        [System.Obsolete( "해당 프로퍼티는 빠른 시일 내에 제거될 예정입니다." )]
        public AudioSource Source
        {
            get
            {
                return _source;
            }
        }
        
        public bool IsPlaying
        {
            get
            {
                // This only compares against the estimated end time, so stopping the source early
                // does not make it false.
                return Time.unscaledTime < _finishAt;
            }
        }
        
        public AudioPlayInfo( AudioSource source, float delay )
        {
            _source = source;
            _clip = source.clip;
            _finishAt = Time.unscaledTime + _clip.length + delay;
        }
        
        public void Stop()
        {
            _source.Stop();
        }
    }
}
