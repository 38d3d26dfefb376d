/*
 * Keeps background music, sound effects and haptics switched on or off, and mirrors each switch
 * into PlayerPrefsManager. Start loads the three stored flags and sets the music source and every
 * effect source to volume 1 when its flag is true and 0 when false. The toggle methods flip a
 * flag, write it back and apply the volume the same way. FadeIn restores the music from the flag,
 * so a fade never overrides a switched-off setting.
 */
using Obvious.Soap;
using UnityEngine;
using UnityEngine.Serialization;

public class SettingsManager : Singleton<SettingsManager> 
{
   [SerializeField] private bool _isHapticOn;
   [SerializeField] private AudioSource _bgm;
   [SerializeField] private bool _isBGMOn;
   [SerializeField] private AudioSource[] _sfx;
   [SerializeField] private bool _isSFXOn;
   
   public bool IsHapticOn
   {
      get{ return _isHapticOn; }
   }
   
   void Start()
   {
      // A true stored value counts as the channel being on and gives volume 1.
      _isBGMOn = PlayerPrefsManager.BGMMute;
      _isSFXOn = PlayerPrefsManager.SFXMute;
      _isHapticOn = PlayerPrefsManager.HapticMute;
      if(_isBGMOn)
         _bgm.volume =  1;
      else
         _bgm.volume = 0;
      if(_isSFXOn)
         foreach (AudioSource source in _sfx)
         {
            source.volume =  1;
            
         }
      else
      {
         foreach (AudioSource source in _sfx)
         {
            source.volume =  0;
            
         }
      }
         
   }

   /// <summary>
   /// The music falls silent while the player is busy, and comes back at the chosen volume.
   /// </summary>
   public void FadeOut()
   {
      _bgm.volume = 0;
   }

   public void FadeIn()
   {
      _bgm.volume = _isBGMOn ? 1 : 0;
   }

   public void ToggleBGMVolume()
   {
      _isBGMOn = !_isBGMOn;
      PlayerPrefsManager.BGMMute = _isBGMOn;
      if(_isBGMOn)
         _bgm.volume = 1;
      else
         _bgm.volume = 0;

   }
   public void ToggleSFXVolume()
   {
      _isSFXOn =! _isSFXOn;
      PlayerPrefsManager.SFXMute = _isSFXOn;
      if(_isSFXOn)
      {
         foreach (var source in _sfx)
         {
            source.volume = 1;
         }
      }
      else
      {
         foreach (var source in _sfx)
         {
            source.volume = 0;
         }
      }
   }
   public void ToggleHaptic()
   {
      // Only the flag changes here; other code reads it through IsHapticOn.
      _isHapticOn = !_isHapticOn;
      PlayerPrefsManager.HapticMute =_isHapticOn;
   }
}
