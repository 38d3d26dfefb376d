using System;
using UnityEngine;
using UnityEngine.Events;

namespace Lanlezo.Core
{
  /// <summary>
  /// Every method does nothing or returns null or false, and IsInitialized has no setter or
  /// initializer, so it always reads false.
  /// </summary>
  public class IapManager
  {
    public static void Init(Action<bool> initCallback, Action onCallReservedRestore, string[] consumable, string[] nonConsumable)
    {
    }

    public static bool IsInitialized { get; }

    public static void BuyProductID(string productId, Action<bool> purchaseCallback)
    {
    }

    public static void RestorePurchases(Action<bool> restoreCallback)
    {
    }

    public static string GetProductPriceWithFakeDiscount(string productId, float fakeWeight)
    {
      return null;
    }

    public static bool HasProductID(string productId) => false;

    public static string GetProductPrice(string productId)
    {
      return null;
    }

    public static string GetProductCurrencyCode(string productId)
    {
      return null;

    }
  }
}
