using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#if LANLEZO_CORE_AN_FIREBASE
using Firebase.Analytics;
#endif

namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public class RewardedEventHandler_Firebase : IAdsEventHandler, IEventHandler
    {
        private bool IsFirst { get; set; } = true;

        public void Click(string adUnitId)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_clicked", new Dictionary<string, object>
                {
                    {
                        "message",
                        "user clicked the rewarded ad unit ID: " + adUnitId + "."
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void Complete(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_watched", new Dictionary<string, object>
                {
                    {
                        "message",
                        "user watched the rewarded placement with placement '" + placement + "'."
                    }
                });
#endif
            }
            catch
            {
            }
        }

        public void FailedToComplete(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_failed_to_complete", new Dictionary<string, object>
                {
                    {
                        "errorcode",
                        errorInfo.ErrorCode
                    },
                    {
                        "adsource",
                        errorInfo.ErrorFromType.ToString()
                    },
                    {
                        "message",
                        string.Concat(new string[]
                        {
                        "failed to complete the rewarded placement '",
                        placement,
                        "' with errors ",
                        errorInfo.ErrorStr,
                        "."
                        })
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void FailedToLoad(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_failed_to_load", new Dictionary<string, object>
                {
                    {
                        "message",
                        "rewarded ad unit failed to load with placement '" + placement + "'."
                    },
                    {
                        "errorcode",
                        errorInfo.ErrorCode
                    },
                    {
                        "adsource",
                        errorInfo.ErrorFromType.ToString()
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void FailedToShow(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_failed_to_show", new Dictionary<string, object>
                {
                    {
                        "errorcode",
                        errorInfo.ErrorCode.ToString()
                    },
                    {
                        "adsource",
                        errorInfo.ErrorFromType.ToString()
                    },
                    {
                        "message",
                        "reward Ad Unit failed to show with placement '" + placement + "'. (" + errorInfo.ErrorStr + ")"
                    }
                });
#endif
            }
            catch
            {
            }
        }

        public void FailedToStart(string placement, ErrorInfo errorInfo)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_failed_to_start", new Dictionary<string, object>
                {
                    {
                        "message",
                        "failed to start the rewarded placement '" + placement + "'. (" + errorInfo.ErrorStr + ")"
                    },
                    {
                        "errorcode",
                        errorInfo.ErrorCode.ToString()
                    },
                    {
                        "adsource",
                        errorInfo.ErrorFromType.ToString()
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void Load(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_loadstart", new Dictionary<string, object>
                {
                    {
                        "message",
                        "requests to load the rewarded ad unit with placement '" + placement + "'."
                    }
                });
#endif
            }
            catch
            {
            }
        }

        public void Loaded(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_loaded", new Dictionary<string, object>
                {
                    {
                        "message",
                        "rewarded ad unit successfully loaded with placement '" + placement + "'."
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void Prompt(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_prompt", new Dictionary<string, object>
                {
                    {
                        "message",
                        "user prompted to watch rewarded placement with placement '" + placement + "'."
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
        {
            if (info.IsValid())
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseHelper.RevenuePaid(info);
#endif
            }
            else
            {
                this.SendInvalidUnitIdEvent(info);
            }
        }

        public void Show(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_show", new Dictionary<string, object>
				{
					{
						"message",
						"rewarded placement with placement '" + placement + "' will call Unity Rewarded Ad Show."
					}
				});
#endif
            }
            catch 
            {
            }
        }

        public void Start(string placement)
        {
            try
            {
#if LANLEZO_CORE_AN_FIREBASE
                FirebaseAnalyticsWrapper.LogEvent("ad_rewarded_start", new Dictionary<string, object>
                {
                    {
                        "message",
                        "user started the rewarded placement with placement '" + placement + "'."
                    }
                });
#endif
            }
            catch 
            {
            }
        }

        private void SendInvalidUnitIdEvent(RevenuePaidInfo info)
        {
            if (this.IsFirst)
            {
                this.IsFirst = false;
#if DEBUG
                Debug.LogError(string.Concat(new string[]
                {
                "[AnalyticsV2]",
                "[SendInvalidUnitIdEvent][Fail]",
                "[No firebase AdImpression event]",
                "\nMediatedNetwork:",
                info.NetworkName,
                "\nAdUnitIdentifier:",
                info.AdUnitId
                }));
#endif
            }
        }
    }
}
