/*
 * Plays sound effects through four audio sources, each fed from its own clip array by a
 * caller-given index, so a new sound cuts off only the earlier sound on that same source.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

public class AudioManager : Singleton<AudioManager>
{
    [SerializeField] AudioClip[] _moneySFXPool;
    [SerializeField] AudioClip[] _treatmentSFXPool;
    [SerializeField] AudioClip[] _UISFXPool;
    [SerializeField] AudioClip[] _oneshotSFXPool;

    [SerializeField] AudioSource _moneyAudioSource;
    [SerializeField] AudioSource _uninterruptedAudioSource;
    [SerializeField] AudioSource _treatmentAudioSource;
    [SerializeField] AudioSource _UIAudioSource;

    private bool _isSFXLooping;

    public bool IsSFXLooping { get => _isSFXLooping; }

    public void PlayMoneySFX(int sfxNum)
    {
        _moneyAudioSource.clip = _moneySFXPool[sfxNum];
        _moneyAudioSource.Play();
    }

    public void PlayMoneyFlySFX()
    {
        // Entry 2 of the money pool serves as the flying-money clip.
        _moneyAudioSource.clip = _moneySFXPool[2];
        _moneyAudioSource.Play();
    }

    public void StopMoneySFX()
    {
        if (_moneyAudioSource.isPlaying) _moneyAudioSource.Stop();
    }

    public void PlayTreatmentSFX(int sfxNum, bool isLoop = false)
    {
        _treatmentAudioSource.clip = _treatmentSFXPool[sfxNum];
        // Loop is set on every call, so a non-looping request clears a loop left by an earlier
        // call.
        _treatmentAudioSource.loop = isLoop;
        _treatmentAudioSource.Play();
    }

    public void StopTreatmentAudio()
    {
        if (_treatmentAudioSource.isPlaying) _treatmentAudioSource.Stop();
    }

    public void PlayUISFX(int sfxNum)
    {
        _UIAudioSource.clip = _UISFXPool[sfxNum];
        _UIAudioSource.Play();
    }

    public void PlayOneShotSFX(int sfxNum)
    {
        // PlayOneShot layers the clip over whatever this source is playing instead of replacing
        // its clip, so later calls never cut these sounds short.
        _uninterruptedAudioSource.PlayOneShot(_oneshotSFXPool[sfxNum]);
    }
}
