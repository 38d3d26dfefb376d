using System;
using UnityEngine;
using UnityEngine.Events;

namespace Lanlezo.Core
{
  /// <summary>
  /// The short form of PaymentManager: each method hands on to it. Init registers the consumables
  /// and non-consumables; the subscriptions and Adjust tokens are registered with PaymentManager
  /// before. A reserved restore PaymentManager runs itself, so onCallReservedRestore is not used.
  /// </summary>
  public class IapManager
  {
    private static string[] _consumable;

    public static void Init(Action<bool> initCallback, Action onCallReservedRestore, string[] consumable, string[] nonConsumable)
    {
      _consumable = consumable;
      PaymentManager.RegistConsumable(consumable);
      PaymentManager.RegistNonConsumable(nonConsumable);
      PaymentManager.Initialize();
      initCallback?.Invoke(IsInitialized);
    }

    public static bool IsInitialized => PaymentManager.InitializedIAP;

    public static void BuyProductID(string productId, Action<bool> purchaseCallback)
    {
      if (Array.IndexOf(_consumable ?? Array.Empty<string>(), productId) >= 0)
        PaymentManager.PurchaseConsumable(purchaseCallback, productId);
      else
        PaymentManager.PurchaseNonConsumable(purchaseCallback, productId);
    }

    public static void RestorePurchases(Action<bool> restoreCallback)
    {
      PaymentManager.Restore(restoreCallback);
    }

    public static string GetProductPriceWithFakeDiscount(string productId, float fakeWeight)
    {
      return PaymentManager.GetProductPriceWithFakeDiscount(productId, fakeWeight);
    }

    public static bool HasProductID(string productId) => PaymentManager.HasProductID(productId);

    public static string GetProductPrice(string productId)
    {
      return PaymentManager.GetProductPrice(productId);
    }

    public static string GetProductCurrencyCode(string productId)
    {
      return PaymentManager.GetProductCurrencyCode(productId);

    }
  }
}
