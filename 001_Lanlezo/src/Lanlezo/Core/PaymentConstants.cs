using System.Collections.Generic;
using System.Globalization;
using Firebase.Analytics;

namespace Lanlezo.Core
{
    /// <summary>
    /// The purchase state shared by the payment code, and the store's facts about a product for purchase analytics.
    /// </summary>
    public static class PaymentConstants
    {
        /// <summary>
        /// Set once store initialization has ended, whether or not it succeeded.
        /// </summary>
        public static bool InitializationComplete { get; set; }

        public class PurchaseAnalyticsInfo
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            internal PurchaseAnalyticsInfo(string name, string price, string value, string currency)
            {
                _values["item_name"] = name;
                _values["item_price"] = price;
                _values["value"] = value;
                _values["currency"] = currency;
            }

            public Parameter GetParameter(string name) => new Parameter(name, _values.TryGetValue(name, out var value) ? value : "");
        }

        /// <summary>
        /// The product's name, price, value and currency as the store gives them; false, with empty values, for a
        /// product the store does not have.
        /// </summary>
        public static bool CheckPurchaseAnalyticsInfos(string productId, out PurchaseAnalyticsInfo infos)
        {
            var product = LanlezoIAPManager.Instance.getIAPController().storeController?.products.WithID(productId);
            infos = product == null
                ? new PurchaseAnalyticsInfo(productId, "", "", "")
                : new PurchaseAnalyticsInfo(productId, product.metadata.localizedPriceString,
                    product.metadata.localizedPrice.ToString(CultureInfo.InvariantCulture), product.metadata.isoCurrencyCode);
            return product != null;
        }
    }
}
