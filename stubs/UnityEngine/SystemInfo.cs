// Stand-in for UnityEngine.SystemInfo: this machine's operating system and an id stable for it.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;

        public static string deviceUniqueIdentifier
            => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 32).ToLowerInvariant();
    }
}
