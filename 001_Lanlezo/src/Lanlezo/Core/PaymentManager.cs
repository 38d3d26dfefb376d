/*
 * Wraps the in-app purchase singleton in static calls. Products are registered as parallel arrays
 * of store ids and Adjust event tokens, Initialize starts the store, and each Purchase method buys
 * one product and reports the outcome through a callback. Before calling Buy, a purchase
 * subscribes a handler to ProductPurchased. That handler unsubscribes itself on the first event,
 * checks the purchase and receipt flags, calls back, and then sends Adjust and Firebase events. A
 * Restore requested before the store can restore is parked on Loader.OnLoadComplete and on
 * Initialize completion, and the price, product and subscription queries return false, null or an
 * empty string until InitializedIAP is true.
 */
using System;
using System.Linq;
using com.adjust.sdk;
using Firebase.Analytics;
using Lanlezo.Util;
using UnityEngine.Purchasing;

namespace Lanlezo.Core
{
    /// <summary>
    /// Static wrapper over LanlezoIAPManager. The Regist* methods must run before Initialize,
    /// because InitIapManager reads the Length of all six arrays.
    /// </summary>
    public class PaymentManager
    {
        /// <summary>
        /// Store ids per product kind; only these three arrays are handed to
        /// LanlezoIAPManager.Init.
        /// </summary>
        private static string[] _consumable;
        private static string[] _nonConsumable;
        private static string[] _subscription;

        /// <summary>
        /// Adjust tokens are matched to store ids by position: with _consumable {"a","b"} and
        /// _adjust_consumable {"t1","t2"}, buying "b" gives FindIndex 1 and token "t2". A purchased
        /// id must therefore sit in its store array, because FindIndex returns -1 otherwise and
        /// indexing with -1 throws.
        /// </summary>
        private static string[] _adjust_nonConsumable;
        private static string[] _adjust_consumable;
        private static string[] _adjust_subscription;

        /// <summary>
        /// Becomes true inside the Initialize callback, and every purchase and query method checks
        /// it first.
        /// </summary>
        public static bool InitializedIAP => PaymentConstants.InitializationComplete;

        /// <summary>
        /// True while a restore is waiting for the store; the Initialize callback reads it to run
        /// that restore.
        /// </summary>
        public static bool IsReservedRestoreAtAppOpen {get; private set;}

        public static void RegistNonConsumable(string[] items)
        {
            _nonConsumable = items;
        }

        public static void RegistConsumable(string[] items)
        {
            _consumable = items;
        }
        
        public static void RegistSubscription(string[] items)
        {
            _subscription = items;
        }

        public static void RegistAdjustNonConsumable(string[] items)
        {
            _adjust_nonConsumable = items;
        }

        public static void RegistAdjustConsumable(string[] items)
        {
            _adjust_consumable = items;
        }  
          
        public static void RegistAdjustSubscription(string[] items)
        {
            _adjust_subscription = items;
        }
        
        /// <summary>
        /// Overwrites both arrays at once, replacing anything set earlier by RegistAdjustConsumable
        /// or RegistAdjustNonConsumable, and leaves the subscription tokens as they were.
        /// </summary>
        public static void RegistAdjustIds(string[] consumable, string[] non_consumable)
        {
            _adjust_consumable    = consumable;
            _adjust_nonConsumable = non_consumable;
        }

        /// <summary>
        /// Passed by ref into each FuncLogPrinter, so every InitIapManager call shares this one
        /// instance.
        /// </summary>
        static LogClassPrinter _logPrinter;

        public static void Initialize()
        {
            // The completion flag is set whether or not isFinish is true, so the purchase methods
            // get past their InitializedIAP check after either outcome.
            InitIapManager(isFinish =>
                           {
                               if (isFinish)
                               {
                                   // A parked restore is retried only when initialization reports
                                   // success.
                                   if (IsReservedRestoreAtAppOpen)
                                   {
                                       Restore(null);
                                   }
                               }

                               PaymentConstants.InitializationComplete = true;
                           });
        }
        
        /// <summary>
        /// Runs from Loader.OnLoadComplete. It removes itself first, so it fires once per
        /// reservation, and Restore re-adds it if the store still cannot restore.
        /// </summary>
        static void OnCallReservedRestore()
        {
            IsReservedRestoreAtAppOpen = true;
            Loader.OnLoadComplete.RemoveListener(OnCallReservedRestore);
            Restore(null);
        }

        public static void Restore(Action<bool> callback)
        {
            // While the store cannot restore yet, the request is parked as a listener instead of
            // being dropped.
            if(!LanlezoIAPManager.Instance.IsInitializedRestore())
            {
                IsReservedRestoreAtAppOpen = true;
                Loader.OnLoadComplete.AddListener(OnCallReservedRestore);
            }
            else
            {
                DebugEx.Log("iapManager Call Restore");
                IsReservedRestoreAtAppOpen = false;
                Loader.OnLoadComplete.RemoveListener(OnCallReservedRestore);

                LanlezoIAPManager.Instance.Restore();
            }

            // Reached from both branches, so true means the restore was started or deferred, not
            // that it finished.
            callback?.Invoke(true);
        }

        public static bool HasProductID(string product_id)
        {
            var result = false;

            // Before initialization the answer is false. After it, the result is true when the
            // inventory's listed products contain an entry whose Id equals product_id.
            if (InitializedIAP)
            {
                result  = LanlezoIAPManager.Instance.GetInventory().GetProductListed().Find(_prd => _prd.Id == product_id) != null
                       && LanlezoIAPManager.Instance.GetInventory().GetProductListed().Find(_prd => _prd.Id == product_id) != null;
            }

            return result;
        }

        static bool _HasProductID(string productId, ref string[] array)
        {
            for (int i = 0, size = array.Length; i != size; ++i)
            {
                if (array[i] == productId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the store is not ready, has no such product, or returns a product
        /// with a different id. Otherwise subscriptionInfo is filled in, and the method returns
        /// true only when isSubscribed() yields Result.True, so an info object can come back
        /// alongside false.
        /// </summary>
        public static bool TryGetSubscriptionInfo(string productId, out SubscriptionInfo subscriptionInfo)
        {
            subscriptionInfo = null;
            
            if (!InitializedIAP)
            {
                return false;
            }
            
            var product = LanlezoIAPManager.Instance.getIAPController().storeController.products
                .WithID(productId);

            if (product == null)
            {
                return false;
            }
            
            if (product.definition.id != productId)
            {
                return false;
            }
            
            // The null second argument means no introductory-price JSON is supplied.
            var sub_manager
                = new SubscriptionManager(product, null);
            var info = sub_manager.getSubscriptionInfo();
            subscriptionInfo = info;
            
            return info.isSubscribed() == Result.True;
        }
        
        public static void PurchaseConsumable(Action<bool> callback, string product_id)
        {
            _PurchaseConsumable(callback, product_id);
        }

        static void _PurchaseConsumable(Action<bool> callback, string product_id)
        {
            if (InitializedIAP == false)
            {
                callback?.Invoke(false);
                
                return;
            }
            
            LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
            
            // The handler is attached before Buy so that the purchase event cannot be raised
            // before anyone listens.
            LanlezoIAPManager.Instance.ProductPurchased += OnPurchased;
            
            void OnPurchased(string purchasedId
                            , bool isPurchased
                            , bool validReceipt
                            , ref string receipt)
            {
                // purchasedId is not compared with product_id, so the first event for any product
                // completes this request; a non-purchased one reports false.
                if(isPurchased == false)
                {
                    LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
                    callback?.Invoke(false);
                    return;
                }
                LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
                // The id from the event, not the requested product_id, picks the Adjust token and
                // the analytics item.
                OnComplete_Consumalbe(purchasedId, callback, isPurchased, validReceipt, ref receipt);
            }

            LanlezoIAPManager.Instance.Buy(product_id);
        }

        public static void PurchaseNonConsumable(Action<bool> callback, string product_id)
        {
            _PurchaseNonConsumable(callback, product_id);
        }

        static void _PurchaseNonConsumable(Action<bool> callback, string product_id)
        {
            if (InitializedIAP == false)
            {
                callback?.Invoke(false);
                
                return;
            }

            LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
            
            LanlezoIAPManager.Instance.ProductPurchased += OnPurchased;

            // Same one-shot handler as the consumable path, finishing through the non-consumable
            // completion.
            void OnPurchased(string purchasedId
                            , bool isPurchased
                            , bool validReceipt
                            , ref string receipt)
            {
                if(isPurchased == false)
                {
                    LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
                    callback?.Invoke(false);
                    return;
                }
                LanlezoIAPManager.Instance.ProductPurchased -= OnPurchased;
                OnComplete_NonConsumalbe(purchasedId, callback, isPurchased, validReceipt, ref receipt);
            }
            LanlezoIAPManager.Instance.Buy(product_id);
        }

        public static void PurchaseSubscription(Action<bool, SubscriptionInfo> doneCallback, string productId)
        {
            _PurchaseSubscription(doneCallback, productId);
        }

        static void _PurchaseSubscription(Action<bool, SubscriptionInfo> doneCallback, string productId)
        {
            if (InitializedIAP == false)
            {
                doneCallback?.Invoke(false, null);
                
                return;
            }
            
            LanlezoIAPManager.Instance.ProductPurchased -= OnComplete_Subscription;
            
            LanlezoIAPManager.Instance.ProductPurchased += OnComplete_Subscription;
            
            void OnComplete_Subscription(string purchasedId
                                        , bool isPurchased
                                        , bool validReceipt
                                        , ref string receipt)
            {
                // Writing through ref gives the caller's variable "" instead of null before the
                // receipt is passed on to the analytics.
                receipt ??= "";

                // Unsubscribed before any check, so a failed event or an invalid receipt also ends
                // this request.
                LanlezoIAPManager.Instance.ProductPurchased -= OnComplete_Subscription;

                if (isPurchased == false)
                {
                    doneCallback?.Invoke(false, null);
                    return;
                }

                if (validReceipt == false)
                {
                    doneCallback?.Invoke(false, null);
                    return;
                }

                // The bool result is ignored; info stays null only when the store is not ready or
                // does not know the id.
                TryGetSubscriptionInfo(purchasedId, out var info);

                // purchasedId must appear in _subscription, with its token at the same index in
                // _adjust_subscription. This lookup runs before doneCallback, so an unmatched id
                // throws before the caller is told.
                var adjust_token
                    = _adjust_subscription[Array.FindIndex(_subscription, s => s == purchasedId)];

                // The caller hears of success before the analytics events are sent.
                doneCallback?.Invoke(isPurchased, info);
                
                SendPurchaseAnalytics(purchasedId,
                                      adjust_token,
                                      "subscription",
                                      ref receipt);
            }

            LanlezoIAPManager.Instance.Buy(productId);
        }

        static void InitIapManager(Action<bool> doneCallback)
        {
            var funcPrinter = new FuncLogPrinter(ref _logPrinter, "IAP Initialize");

            funcPrinter.Print += (s) => DebugEx.Log(s);

            // When the store is already initialized, the callback gets true at once and Init is
            // not called a second time.
            if (InitializedIAP)
            {
                funcPrinter.Finally();
                
                doneCallback?.Invoke(true);
                
                return;
            }

            // Only the store-id arrays reach the store; the Adjust arrays are read later, at
            // purchase time.
            LanlezoIAPManager.Init(_consumable
                                   , _nonConsumable
                                   , _subscription
                                   , doneCallback);
            
            // An array still unregistered prints an empty length.
            funcPrinter.Process($@"[ InitIapManager ]
- _consumable : {_consumable.Length}
- _nonConsumable : {_nonConsumable.Length}
- _subscription : {_subscription?.Length}
- _adjust_consumable : {_adjust_consumable?.Length}
- _adjust_nonConsumable : {_adjust_nonConsumable?.Length}
- _adjust_subscription : {_adjust_subscription?.Length}");
            
            funcPrinter.Log($"Avaliable Product IDs : {LanlezoIAPManager.Instance._GetProductIDList}");

            funcPrinter.Finally();
        }

        static void OnComplete_NonConsumalbe(string product_id
                                           , Action<bool> callback
                                           , bool isPurchased
                                           , bool validReceipt
                                           , ref string receipt)
        {
            // A failed purchase returns without calling back, since the purchase handlers have
            // already reported it before getting here.
            if (isPurchased == false)
            {
                return;
            }
            
            receipt ??= "";

            if (validReceipt == false)
            {
                callback?.Invoke(false);
                return;
            }

            // Only a purchase whose receipt is valid reaches this point, so the callback receives
            // true here.
            callback?.Invoke(isPurchased);

            if(product_id != null)
            {
                // An id found in _nonConsumable sends its matching token with the label
                // "non-consumable". Any other id sends an empty token with the label
                // "subscription", for example "x" gives ("", "subscription").
                SendPurchaseAnalytics(product_id
                                     , _nonConsumable.Contains(product_id) ? _adjust_nonConsumable[Array.FindIndex(_nonConsumable, s => s == product_id)] : ""
                                     , _nonConsumable.Contains(product_id) ? "non-consumable" : "subscription"
                                     , ref receipt);
            }
        }

        static void OnComplete_Consumalbe(string product_id
                                        , Action<bool> callback
                                        , bool isPurchased
                                        , bool validReceipt
                                        , ref string receipt)
        {
            receipt ??= "";
            
            if(isPurchased == false)
            {
                return;
            }
            if (validReceipt == false)
            {
                callback?.Invoke(false);
                return;
            }
            callback?.Invoke(isPurchased);

            // A consumable must be registered in _consumable, because its token is always looked
            // up by index.
            SendPurchaseAnalytics(product_id
                                 , _adjust_consumable[Array.FindIndex(_consumable
                                                                     , s => s == product_id)]
                                 , "consumable"
                                 , ref receipt);
        }

        static void SendPurchaseAnalytics(string productId, string adjustToken, string purchaseType, ref string receipt)
        {
            // The Adjust event is sent for every call, even when the token is empty, and the
            // Firebase events depend on the separate LogEvent_FB_SDK flag.
            Adjust.trackEvent(new AdjustEvent(adjustToken));

            if (CustomFirebase.LogEvent_FB_SDK)
            {
                // The bool result is not checked; the last four parameters come from whatever
                // lookup object this call writes to _o.
                PaymentConstants.CheckPurchaseAnalyticsInfos(productId, out var _o);
                
                var parameters = new Parameter[] { new(FirebaseAnalytics.ParameterItemId, productId)
                                                 , new("iap_type", purchaseType)
                                                 , new("theme", "SC_CS_O3")
                                                 , new("profile_concept_group", AppDataManager.AB_Test_Group)
                                                 , new("profile_concept_name", "theme_cs")
                                                 , _o.GetParameter("item_name")
                                                 , _o.GetParameter("item_price")
                                                 , _o.GetParameter("value")
                                                 , _o.GetParameter("currency")
                                                 };
                
                // The same parameter array is logged under two event names here, and under a third
                // when client-specific events are allowed.
                FirebaseAnalytics.LogEvent("stype_firstpurchase", parameters);
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, parameters);
                
                if(CustomFirebase.CanLogClientSpecificEvents())
                {
                    FirebaseAnalytics.LogEvent("billing_profile_track_purchase", parameters);
                }
            }
        }

        public static string GetProductPrice(string product_id)
        {
            // Null until IAP is initialized and for an id the store does not have.
            return InitializedIAP ? LanlezoIAPManager.Instance.getIAPController().storeController?.products.WithID(product_id)?.metadata.localizedPriceString : null;
        }

        public static string GetProductPriceWithFakeDiscount(string productId, float fakeWeight)
        {
            // Before initialization this returns an empty string, unlike GetProductPrice and
            // GetProductCurrencyCode, which return null.
            return InitializedIAP ? OpenPrice.GetFakeDiscountSalesPrice(productId, fakeWeight) : "";
        }

        public static string GetProductCurrencyCode(string productId)
        {
            // Null before initialization, when the store controller is null, or when the store has
            // no product with this id.
            return InitializedIAP ? LanlezoIAPManager.Instance.getIAPController().storeController?.products.WithID(productId)?.metadata.isoCurrencyCode : null;
        }
    }
}
