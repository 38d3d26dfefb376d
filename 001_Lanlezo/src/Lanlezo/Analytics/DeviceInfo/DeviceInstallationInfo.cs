// DeviceInstallationInfo.cs
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Lanlezo.Analytics.DeviceInfo
{
    /// <summary>
    /// 기기 설치 정보 및 접속 기록을 관리하는 클래스 (PlayerPrefs 대신 JSON 파일 사용)
    /// </summary>
    public static class DeviceInstallationInfo
    {
        /// <summary>
        /// The file sits in Application.persistentDataPath. It is read once when the class is first
        /// used and rewritten whenever the data changes.
        /// </summary>
        private const string InfoFileName = "device_installation_info.json";

        private static readonly string FilePath = Path.Combine(Application.persistentDataPath, InfoFileName);

        [Serializable]
        private class DeviceInfoData
        {
            public string installationDate;
            public List<string> accessedDates;
        }

        // 중복 기록 방지를 위한 HashSet (yyyy-MM-dd 형식으로 저장됨)
        private static readonly HashSet<string> AccessedDates = new HashSet<string>();

        public static DateTime InstallationDate { get; private set; }
        private static DateTime _lastCheckedDate = DateTime.MaxValue;

        // 정적 생성자로 최초 실행 시 설치일 불러오기
        static DeviceInstallationInfo()
        {
            // The static constructor runs on the first access to any member, so the install date
            // and access days are loaded before any query.
            LoadInfo();
        }

        private static void LoadInfo()
        {
            // 1. 별도의 독립된 파일 시스템 폴더에서 JSON 파일 읽기 시도
            if (File.Exists(FilePath))
            {
                try 
                {
                    string json = File.ReadAllText(FilePath);
                    DeviceInfoData data = JsonUtility.FromJson<DeviceInfoData>(json);
                    
                    // SaveInfo writes the date in the round-trip format, which reads the same in
                    // every culture; a file written before that holds it in the culture it was
                    // written in. If this throws, nothing from the file has been added yet.
                    InstallationDate = DateTime.TryParseExact(data.installationDate, "o", CultureInfo.InvariantCulture,
                        DateTimeStyles.RoundtripKind, out var installed) ? installed : DateTime.Parse(data.installationDate);
                    
                    if (data.accessedDates != null)
                    {
                        foreach (var date in data.accessedDates)
                        {
                            AccessedDates.Add(date);
                        }
                    }
                    // Skips the reset below, which would otherwise overwrite a valid install date.
                    return;
                }
                catch (Exception e)
                {
                    // On a read or parse failure, execution falls through: the install date
                    // becomes now and the file is rewritten with only the days already recorded.
                    Debug.LogError($"[DeviceInstallationInfo] Failed to load info: {e.Message}");
                }
            }

            // 2. 파일이 처음 생성된 경우 현재 시간을 설치일로 설정
            InstallationDate = Now;
            // Saved right away so the first-run date persists even if RecordAccessDate is never
            // called.
            SaveInfo();
        }

        private static void SaveInfo()
        {
            try 
            {
                DeviceInfoData data = new DeviceInfoData
                {
                    installationDate = InstallationDate.ToString("o"),
                    accessedDates = new List<string>(AccessedDates)
                };
                
                string json = JsonUtility.ToJson(data, true);
                
                // 별도의 독립된 파일 시스템 폴더에 파일 쓰기
                File.WriteAllText(FilePath, json);
            }
            catch (Exception e)
            {
                Debug.LogError($"[DeviceInstallationInfo] Failed to save info: {e.Message}");
            }
        }

        /// <summary>
        /// 설치한 시점부터 경과한 일수 (최소 1일)
        /// </summary>
        public static int GetDaysSinceInstallation()
        {
            // Compares calendar days only. Installed Mon 23:50 and asked Tue 00:10 gives 1. The
            // same day gives 0, which is reported as 1, as is a negative result from a clock set
            // back.
            int days = (Now.Date - InstallationDate.Date).Days;
            return days > 0 ? days : 1;
        }

        /// <summary>
        /// 실제 앱에 접속(LoadScene) 했던 횟수
        /// </summary>
        public static int GetActiveDaysCount()
        {
            // Counts distinct calendar days, not launches. Today counts only after
            // RecordAccessDate has run.
            return AccessedDates.Count;
        }

        private static DateTime Now => DateTime.Now;

        /// <summary>
        /// 앱 접속일 기록 (LoadScene 과 같이 호출)
        /// </summary>
        public static void RecordAccessDate()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // Add returns false for a day already recorded, so repeat calls on the same day do not
            // write the file.
            if (AccessedDates.Add(today))
            {
                SaveInfo();
            }
        }
    }
}
