/*
 * Collects device facts for analytics and keeps them in one saved "device_info" record. Initialize
 * loads the record and overwrites the OS, build version and device id with live Unity values. When
 * a country code is already stored, it then saves and calls back at once; otherwise it fetches one
 * over HTTP from a new thread, and saves and calls back from the download's completion handler.
 * The statics are the shared state, and every save writes all five of them, so after each save the
 * record matches memory. The acquisition channel is set separately and saved the same way.
 */
using System;
using System.Net;
using System.Threading;
using Obvious.Soap;
using Lanlezo.Util;
using UnityEngine;

namespace Lanlezo.Analytics.DeviceInfo
{
    public static class DeviceInfoManager
    {
        private const string InfoFileName = "device_info.json";
        private static readonly string FilePath = SoapUtils.SaveFolderPath + "/" + InfoFileName;

        /// <summary>
        /// The country lookup service, answering {"countryCode": "KR", ...}. A setting: runs and
        /// tests point it at a stand-in on this machine.
        /// </summary>
        public static string CountryApiUrl { get; set; } = "http://127.0.0.1:8790/json/";

        /// <summary>
        /// Kept so the fetch path can call it after the download finishes; each Initialize replaces
        /// it, and nothing clears it.
        /// </summary>
        private static Action _onInitialized;
        private static string _buildVersion;
        private static string _deviceId;
        private static string _countryCode;
        private static string _operatingSystem;
        private static string _userAcquisitionChannel;

        public static string CountryCode
        {
            get => _countryCode;
			private set => _countryCode = value;
        }

        public static string UserAcquisitionChannel
        {
            get => _userAcquisitionChannel;
			private set => _userAcquisitionChannel = value;
        }

        public static string DeviceId
        {
            get => _deviceId;
			private set => _deviceId = value;
        }

        public static string OperatingSystem
        {
            get => _operatingSystem;
			private set => _operatingSystem = value;
        }

        public static string BuildVersion
        {
            get => _buildVersion;
			private set => _buildVersion = value;
        }

        public static void Initialize(Action onInitialized)
        {
            _onInitialized = onInitialized;
            LoadInfo();
            InitializeValues();
            // If a country code is already stored, the callback runs right away; otherwise after
            // the fetch. The OS, build and device id are refreshed on both paths.
            if (string.IsNullOrEmpty(CountryCode))
            {
                // On this path the callback runs from the download's completion handler, not
                // directly from Initialize.
                StartFetchCountryCodeThread(CheckInitializationCompletion);
            }
            else
            {
                SaveInfo();
                CheckInitializationCompletion();
            }
        }

        /// <summary>
        /// Call after Initialize: SaveInfo writes every static, and before Initialize the other
        /// four are still null.
        /// </summary>
        public static void SetUserAcquisitionChannel(string channel)
        {
            UserAcquisitionChannel = channel;
            SaveInfo();
        }

        private static void LoadInfo()
        {
            // The PlayerPrefs values only seed the record when no "device_info" entry exists yet.
            // PlayerPrefs.GetString returns "" for a missing key, so a fresh install starts with
            // an empty country code and Initialize fetches one.
            var deviceInfo = SoapUtils.GetOrCreateSaveData("device_info", new DeviceInfoData
            {
                countryCode = PlayerPrefs.GetString("deviceinfo_country_code"),
                userAcquisitionChannel = PlayerPrefs.GetString("deviceinfo_user_acquisition_channel"),
                deviceId = PlayerPrefs.GetString("deviceinfo_device_id"),
                operatingSystem = PlayerPrefs.GetString("deviceinfo_operating_system"),
                buildVersion = PlayerPrefs.GetString("deviceinfo_build_version")
            });

            _countryCode = deviceInfo.countryCode;
            _userAcquisitionChannel = deviceInfo.userAcquisitionChannel;
            _deviceId = deviceInfo.deviceId;
            _operatingSystem = deviceInfo.operatingSystem;
            _buildVersion = deviceInfo.buildVersion;
        }

        private static void SaveInfo()
        {
            // Fetches the stored record and overwrites every field from the statics, so each save
            // writes all five values. The fetch path saves off the main thread, so no PlayerPrefs
            // here.
            var deviceInfo = SoapUtils.GetOrCreateSaveData("device_info", new DeviceInfoData
            {
                countryCode = _countryCode,
                userAcquisitionChannel = _userAcquisitionChannel,
                deviceId = _deviceId,
                operatingSystem = _operatingSystem,
                buildVersion = _buildVersion
            });

            deviceInfo.countryCode = _countryCode;
            deviceInfo.userAcquisitionChannel = _userAcquisitionChannel;
            deviceInfo.deviceId = _deviceId;
            deviceInfo.operatingSystem = _operatingSystem;
            deviceInfo.buildVersion = _buildVersion;

            SoapUtils.SetSaveData("device_info", deviceInfo);
        }

        private static void InitializeValues()
        {
            // Unity APIs, read during Initialize on the caller's thread.
            _operatingSystem = SystemInfo.operatingSystem;
            _buildVersion = Application.version;
            _deviceId = SystemInfo.deviceUniqueIdentifier;
        }

        private static void StartFetchCountryCodeThread(Action onCountryCodeFetched)
        {
            new Thread(() => FetchCountryCodeFromApi(onCountryCodeFetched)).Start();
        }

        private static void FetchCountryCodeFromApi(Action onCountryCodeFetched)
        {
            try
            {
                var client = new WebClient();
                client.DownloadStringCompleted += delegate(object _, DownloadStringCompletedEventArgs e)
                {
                    try
                    {
                        // Reading e.Result throws when the download failed or was cancelled. The
                        // outer catch logs it and leaves _countryCode as it was (empty, since the
                        // fetch only runs then), and the finally still saves and calls back, so
                        // the next Initialize tries again.
                        var response = e.Result;
                        var responseDict = TinyJSON.JSON.Decode(response) as TinyJSON.ProxyObject;

                        if (responseDict != null)
                        {
                            try
                            {
                                // If the value isn't a JSON string, the cast gives null and
                                // ToString throws; that and any other error reading the field fall
                                // back to "UN".
                                var countryCode = responseDict["countryCode"] as TinyJSON.ProxyString;
                                _countryCode = countryCode.ToString();
                            }
                            catch (Exception ex)
                            {
                                ObvLog.LogWarning(nameof(DeviceInfoManager), ex.Message);
                                _countryCode = "UN";
                            }
                        }
                        else
                        {
                            // A response that decodes to something other than a JSON object also
                            // gets "UN", so unlike a failed download it is not fetched again on
                            // the next Initialize.
                            _countryCode = "UN";
                        }
                    }
                    catch (Exception ex)
                    {
                        ObvLog.LogException(nameof(DeviceInfoManager), ex);
                    }
                    finally
                    {
                        // Runs however parsing ended, so once the completion handler fires the
                        // record is saved and the callback runs.
                        SaveInfo();
                        onCountryCodeFetched();
                    }
                };
                client.DownloadStringAsync(new Uri(CountryApiUrl));
            }
            catch (Exception ex)
            {
                // Reached if building the Uri from CountryApiUrl or starting the download throws;
                // the callback still runs, but nothing is saved and the completion handler does
                // not run.
                ObvLog.LogException(nameof(DeviceInfoManager), ex);
                onCountryCodeFetched();
            }
        }

        private static void CheckInitializationCompletion()
        {
            // The null-conditional call lets Initialize be given a null callback.
            _onInitialized?.Invoke();
        }

        /// <summary>
        /// Five strings, one per static, copied in by LoadInfo and out by SaveInfo.
        /// </summary>
        [Serializable]
        private class DeviceInfoData
        {
            public string countryCode;
            public string userAcquisitionChannel;
            public string deviceId;
            public string operatingSystem;
            public string buildVersion;
        }
    }
}
