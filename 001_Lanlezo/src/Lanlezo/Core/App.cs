using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameAnalyticsSDK;
using Firebase;
using Firebase.Analytics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using com.adjust.sdk;
using Facebook.Unity;
using GoogleMobileAds.Ump.Api;
using UnityEngine.SceneManagement;
using SimpleJSON;
using Lanlezo.Ads;
using Lanlezo.Analytics.Session;
using Lanlezo.Core.AnalyticsV2;
namespace Lanlezo.Core
{
  public class App : MonoBehaviour
  {
    #region Fields, Properties

    public const SystemLanguage DEFAULT_LAN = SystemLanguage.English;

    private static SystemLanguage _language;
    private static App singleton;

    private bool _isInitialized;
    private static bool _initFB;
    private static System.Action _onChangedRemoteConfig;
    
    private static bool _isStartReady;
    private static bool _hasResumed;
    private DateTime _pausedTime;
    
    public static SystemLanguage Language 
    {
      get => PlayerPrefs.HasKey(ConstV.KeyLanguage)
        ? (SystemLanguage)Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString(ConstV.KeyLanguage))
        : SystemLanguage.English;
        
      set
      {
        PlayerPrefs.SetString(ConstV.KeyLanguage, value.ToString());
        Localize.FontManager.Instance.ChangeLanguage(value);

        IsChangedLanguage = true;
      }
    }
    
    public static bool IsChangedLanguage { get; private set; }
    public static bool IsInitialized => singleton && singleton._isInitialized;
    #endregion
    #region Event
    public static event System.Action OnChangedRemoteConfig
    {
      add 
      {
        _onChangedRemoteConfig += value;
      }

      remove
      {
        _onChangedRemoteConfig -= value;
      }
      
    }
    #endregion
    
    private string AppFootTail
    {
      get
      {
        return "-" + Application.platform switch
        {
          RuntimePlatform.Android => "an", 
          RuntimePlatform.IPhonePlayer => "ip", 
          _ => "et"
        };
      }
    }
    
    public static bool IsInitedFirebase { get; private set; } = false;
    public static bool IsWaitingUMPProc { get; private set; } = false;
    #region Unity's Event

    private void Awake()
    {
      singleton = this;
      RegistDontDestroy();

      StartCoroutine(InitFirebase());

      Application.targetFrameRate = 60;
    }
    #endregion
    
    #region FIREBASE
    private IEnumerator InitFirebase()
    {
      var dependencyStatus = DependencyStatus.UnavailableOther;
      var wait = true;

      FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
        dependencyStatus = task.Result;
        wait = false;
      });
        
      yield return new WaitWhile(() => wait);

      if(DependencyStatus.Available != dependencyStatus)
        yield break;
      
      IsInitedFirebase = true;
    }
    #endregion
    
    private void InitErrorSender()
    {
      Application.logMessageReceived -= LogMessageReceiver;
      Application.logMessageReceived += LogMessageReceiver;
    }

    private void LogMessageReceiver(string condition, string stackTrace, LogType type)
    {
      switch (type)
      {
        case LogType.Error:
          Facade.Error($"<b>LogMessage: {condition}\nStackTrace:</b>  {stackTrace}");
          break;
        case LogType.Exception:
          Facade.Error($"<b>LogType:</b> {condition}\n<b>StackTrace:</b> {stackTrace}");
          break;
      }
    }
    #region Common
    private void OnApplicationPause(bool pauseStatus)
    {
      if (AnalyticsSender.IsInited)
      {
        if (pauseStatus) SessionTimeTracker.Pause();
        else SessionTimeTracker.Resume();
      }
      if (pauseStatus) User.Save();
      if (_hasResumed) return;
      _hasResumed = !pauseStatus;
      
      if (pauseStatus)
      {
        _pausedTime = DateTime.UtcNow;
      }
      else
      {
        if (_pausedTime == default)
          _pausedTime = DateTime.UtcNow;
        
        FireBaseAnalytic.LogEvent_SessionStart();
      }
      
      AdManager.EnablePauseAd = true;
    }

    private void OnApplicationQuit()
    {
      SessionTimeTracker.Quit();
      User.Save();
    }
    
    private IEnumerator Start()
    {
      IsWaitingUMPProc = true;
      UMPHelper.RunUMPProc(() => IsWaitingUMPProc = false);
      StartCoroutine(Co_InitStatics());
      
      _isStartReady = true;

      #if UNITY_IOS
      while (!IsInitedFirebase || IsWaitingUMPProc)
        yield return null;
      #endif

      _isInitialized = _isStartReady;
      yield break;
    }
    #endregion

    #region Init SDK
    private static void InitSessionManager()
    {
      #if !UNITY_EDITOR
      FireBaseAnalytic.LogEvent_SessionStart();
      #endif
    }

    private static void InitAdjust()
    {
#if UNITY_EDITOR
      return;
#endif

      string adjustToken = null;

      switch (Application.platform)
      {
        case RuntimePlatform.Android:
          adjustToken = Settings.LanlezoHorizontal().Android;
          break;
        case RuntimePlatform.IPhonePlayer:
          adjustToken = Settings.LanlezoHorizontal().IOS;
          break;
      }

      if (adjustToken == null)
        return;

      var adjustConfig =
        new AdjustConfig(adjustToken, Settings.LanlezoHorizontal().Stage ? AdjustEnvironment.Sandbox : AdjustEnvironment.Production);
      #if UNITY_IOS && !UNITY_EDITOR
      adjustConfig.setSendInBackground(true);
      #endif
      adjustConfig.setAttributionChangedDelegate(OnAdjustAttributionChanged);
      Adjust.start(adjustConfig);
    }
    private static void InitFacebook()
    {
      if (_initFB) return;
      _initFB = true;
        
      if (FB.IsInitialized)
      {
        FB.ActivateApp(); 
      }
      else
      {
        FB.Init(() => FB.ActivateApp());
      }
    }
    private static void InitPaymentManager() => IapManager.Init(null, null, new string[0], new string[0]);

    private static IEnumerator Co_InitStatics()
    {
      VectorUtility.Init();
      Starter.Start();

      RegisterFacade.Regist();
      SchedulerManager.Manager = new GameObject(nameof(SchedulerManager)).AddComponent<SchedulerManager>();

      FireBaseAnalytic.Initialize();
      User.Init();
      Statics.Helper.Init(new Statics.Parser());
      Statics.Helper.Load(null);
      Localize.FontManager.Instance.Init();
      singleton.InitErrorSender();
      InitSessionManager();
      InitAdjust();
      InitFacebook();
      InitAnalytics();
      UpdateRemoteConfigWithGameAnalytics();
      InitPaymentManager();

    #if UNITY_EDITOR
      yield break;
    #else
      yield return null;
    #endif

      InitAudioManager();
      singleton.StartCoroutine(Co_InitAdManager());
      singleton.StartCoroutine(singleton.Co_SendPlayTime());
    }

    private static void InitAudioManager() => AudioHelper.Init();
    private IEnumerator Co_SendPlayTime()
    {
      while (this)
      {
        if (!GameManager.Instance || GameManager.Instance.CurrentState != GameManager.GameState.Game)
        {
          yield return null ;
          continue;
        }

        yield return new WaitForSeconds(180) ;
        FireBaseAnalytic.LogEvent_PlayTimeChanged() ;
      }
    }
    private static void InitAnalytics()
    {
      GameAnalytics.Initialize();

      #if UNITY_IOS
      GameAnalytics.ConfigureAvailableCustomDimensions01(new string[] {
        AnalyticsEx.Dimension01.CellType
      });
      GameAnalytics.ConfigureAvailableCustomDimensions02(new string[] {
        StringUtility.Concat(AnalyticsEx.Dimension02.PassGroupAb, ActiveConfigsValues.Instance().Abgrp),
        StringUtility.Concat(AnalyticsEx.Dimension02.PaidGroupAb, ActiveConfigsValues.Instance().Abgrp2)
      });
      GameAnalytics.ConfigureAvailableCustomDimensions03(new string[] {
        AnalyticsEx.Dimension03.KnightLevel,
        AnalyticsEx.Dimension03.GunnerLevel,
        AnalyticsEx.Dimension03.HighLevel,
        AnalyticsEx.Dimension03.Stage,
        AnalyticsEx.Dimension03.AccumulatedTicketCount,
        AnalyticsEx.Dimension03.AccumulatedGemCount
      });
      #endif
    }

    private static void OnAdjustAttributionChanged(AdjustAttribution attribution)
    {
    }
    
    
    private static IEnumerator Co_InitAdManager()
    {
      yield return new WaitWhile(() => IsWaitingUMPProc);
      AdManager.Init();
      if (UMPHelper.CanRequestAds) LoadAppOpenAd();
    }
    
    private static void LoadAppOpenAd()
    {
      AppOpenAdManager.Instance.LoadAd();
    }

    private static void SetAdvertiserTrackingEnabled(bool enabled)
    {
      #if UNITY_IOS
      int value = enabled ? 1 : 0;
      FB.Mobile.SetAdvertiserTrackingEnabled(enabled);
      DebugDisplay.Output("SetAdvertiserTrackingEnabled Call - " + value);
      #endif
    }
    #endregion

    #region Certification
    
    private static void UpdateRemoteConfigWithGameAnalytics()
    {
      #if NEW_CERT
      ByteBrew.OnRemoteConfigAvailable(() =>
      {
        singleton.StartCoroutine(Co_UpdateRemoteConfigWithByteBrew());
      }); 
      #else
      string json = GameAnalytics.GetRemoteConfigsContentAsJSON();
      if (!string.IsNullOrWhiteSpace(json))
      {
        try
        {
          JSONNode node = JSON.Parse(json);
          Sd_RemoteConfig.Instance.UpdateWithEditor(node);
        }
        catch (Exception exeption)
        {
          DebugEx.Error($"[UpdateRemoteConfigWithGameAnalytics] Parsing Error\nJSON: {json}\nException: {exeption}");
        }
      }
      #endif
    }

    private static IEnumerator Co_UpdateRemoteConfigWithByteBrew()
    { 
      yield return null;
      
      List<RemoteConfigData> datas = RemoteConfig.Instance.GetData();
      
      while(datas == null || datas.Count == 0)
      {
        yield return YieldCache.WaitForSeconds(0.1f);
        datas = RemoteConfig.Instance.GetData();
      }

      Sd_RemoteConfig.Instance.UpdateWithEditor(RemoteConfig.Instance.GetData());
      
      yield return YieldCache.WaitForSeconds(0.1f);
    }
    #endregion

    private static IEnumerator Co_InitMobileNotification()
    {
      yield return new WaitWhile(() =>
        MobileNotification.Instance == null ||
        MobileNotification.Instance.LocalRepository.LocalNotificationData.NotificationPolicy == null ||
        MobileNotification.Instance.LocalRepository.LocalNotificationData.PushNotificationPolicy == null);
      MobileNotification.Instance.InitNotification();
    }

    #region Convenient Static Methods
    public static Coroutine Coroutine(IEnumerator routine) => singleton == null ? null : singleton.StartCoroutine(routine);
    public static void CancelCoroutine(Coroutine routine)
    {
      if (singleton != null)
        singleton.StopCoroutine(routine);
    }

    public static void SwapCoroutine(ref Coroutine target, IEnumerator routine)
    {
      if (target != null)
        CancelCoroutine(target);

      target = Coroutine(routine);
    }

    public static void ReleaseCoroutine(ref Coroutine target)
    {
      if (target != null)
      {
        CancelCoroutine(target);
        target = null;
      }
    }
    #endregion

    public enum ResolutionType
    {
      Native,
      _720,
      _900,
      _1080
    }

    #region SetResolution
    public static void SetResolution(ResolutionType type)
    {
      bool fullscreen = Application.platform == RuntimePlatform.WindowsPlayer ||
        Application.platform == RuntimePlatform.WindowsEditor ||
        Application.platform == RuntimePlatform.LinuxPlayer ||
        Application.platform == RuntimePlatform.OSXPlayer ||
        Application.platform == RuntimePlatform.OSXEditor;
#if !UNITY_EDITOR

      Debug.Log($"SetResolution |NotEditor| fullscreen : {fullscreen}");
      SetResolutionNactive();
      return;
#else
      Debug.Log($"SetResolution |Editor| fullscreen : {fullscreen}");
      switch (type)
      {
        case ResolutionType.Native:
          SetResolutionNactive();
          break;
        case ResolutionType._720:
          Screen.SetResolution(720, 1280, false);
          break;
        case ResolutionType._900:
          Screen.SetResolution(900, 1600, false);
          break;
        case ResolutionType._1080:
          Screen.SetResolution(1080, 1920, false);
          break;
      }
#endif
    }
    public static void SetResolution(int resShort)
    {
      bool fullscreen = Application.platform == RuntimePlatform.WindowsPlayer ||
        Application.platform == RuntimePlatform.WindowsEditor ||
        Application.platform == RuntimePlatform.LinuxPlayer ||
        Application.platform == RuntimePlatform.OSXPlayer ||
        Application.platform == RuntimePlatform.OSXEditor;
#if !UNITY_EDITOR
      Debug.Log($"SetResolution |NotEditor| fullscreen : {fullscreen}");
      SetResolutionNactive();
      return;
#else
      Debug.Log($"SetResolution |Editor| fullscreen : {fullscreen}");

      if (resShort == 0) SetResolutionNactive();
      else Screen.SetResolution(resShort, resShort * 16 / 9, false);
#endif
    }
    private static void SetResolutionNactive()
    {
      var settingResolution = Screen.currentResolution;

      DebugEx.Log($"SetResolution({settingResolution.width}, {settingResolution.height})");
      Screen.SetResolution(settingResolution.width, settingResolution.height, false);
    }
    #endregion

    public static void RegistDontDestroy()
    {
      if (singleton != null)
      {
        singleton.transform.parent = null;
        DontDestroyOnLoad(singleton.gameObject);
      }
    }
  }
}
