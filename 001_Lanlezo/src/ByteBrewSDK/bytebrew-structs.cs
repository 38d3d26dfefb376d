/*
 * Serializable data shapes and enums for the ByteBrew SDK: a purchase validation result with its
 * item, platform and timestamp as strings, a log entry with a category and string key-value data,
 * and the kinds of ad and progression event.
 */
using System.Collections.Generic;

namespace ByteBrewSDK
{
    [System.Serializable]
    public class ByteBrewPurchaseData
    {
        public bool isValid;
        public bool purchaseProcessed;
        public string message;
        public string itemID;
        public string platform;
        public string timestamp;
    }

    [System.Serializable]
    public class ByteLog
    {
        public string category;
        public Dictionary<string, string> externalData;
    }

    public enum ByteBrewAdTypes
    {
        Interstitial,
        Reward,
        Banner
    }

    public enum ByteBrewProgressionTypes
    {
        Started,
        Completed,
        Failed
    }
}
