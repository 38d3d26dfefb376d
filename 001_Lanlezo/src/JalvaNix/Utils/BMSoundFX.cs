/*
 * Plays one-shot sounds by name from clips registered on this component. Awake stores this
 * instance in the static _api and builds a name-to-clip map from the clips list. The static Play
 * forwards to that instance, so it needs an awakened instance first. Each sound gets a temporary
 * object with an AudioSource, which is destroyed once the clip finishes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace JalvaNix.Utils
{
	public class BMSoundFX : MonoBehaviour
	{
		/// <summary>
		/// Cleared in OnDestroy only if it still refers to this instance.
		/// </summary>
		internal static BMSoundFX _api = null;
        
		public List<AudioClip> clips;
        
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so two clips with the same name make Awake
		/// fail.
		/// </summary>
		private readonly Dictionary<string, AudioClip> _clipMap = new Dictionary<string, AudioClip>();
        

		public static void Play(string clipName, Vector3 pos, float volume = 1)
		{
			_api.InternalPlay(clipName, pos, volume);
		}

		#region MonoBehaviour

		private void Awake()
		{
			Init();
		}

		#endregion

		#region Private Method

		private void Init()
		{
			_api = this;

			if (clips != null && clips.Count > 0)
			{
				InternalAdd(clips);
			}
		}
		
		private void InternalAdd(List<AudioClip> listClips)
		{
			foreach (AudioClip clip in listClips)
			{
				InternalAdd(clip);
			}
		}       

		private void InternalRemove(List<AudioClip> listClips)
		{
			foreach (AudioClip clip in listClips)
			{
				InternalRemove(clip);
			}
		}
      
		private void InternalAdd(AudioClip clip, string clipName = "")
		{
			// A null or empty name falls back to the clip's own name.
			if (clipName == "" || clipName == null)
			{
				clipName = clip.name;
			}

			_clipMap.Add(clipName, clip);
		}

		private void InternalRemove(AudioClip clip)
		{
			if (_clipMap.ContainsValue(clip))
			{
				_clipMap.Remove(clip.name);
			}
		}

		private void InternalPlay(string clipName, Vector3 pos, float volume)
		{
			AudioClip clip;
			bool bExistClipName = _clipMap.TryGetValue(clipName, out clip);
			// An unregistered name returns silently without playing anything.
			if (!bExistClipName)
			{
				return;
			}
			
			GameObject sfx = new GameObject(clip.name + "-SFX");
			AudioSource sfxSource = sfx.AddComponent<AudioSource>();
			sfxSource.clip = clip;
			sfx.transform.position = pos;
			sfxSource.volume = volume;
			sfxSource.Play();
			// The object is destroyed after clip.length seconds; for example, a 2.5 s clip is
			// removed 2.5 s after it starts.
			Destroy(sfx, clip.length);
		}

		private void OnDestroy()
		{
			if (_api == this) _api = null;
		}
		#endregion
	}
}
