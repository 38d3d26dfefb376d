using System.Globalization;

namespace Lanlezo.Core
{
    /// <summary>
    /// Prices to show beside the store's.
    /// </summary>
    public static class OpenPrice
    {
        /// <summary>
        /// The "before discount" price shown struck through: the store's price times fakeWeight, in its currency;
        /// empty for a product the store does not have.
        /// </summary>
        public static string GetFakeDiscountSalesPrice(string productId, float fakeWeight)
        {
            var product = LanlezoIAPManager.Instance.getIAPController().storeController?.products.WithID(productId);
            return product == null ? "" : (product.metadata.localizedPrice * (decimal)fakeWeight).ToString("0.00", CultureInfo.InvariantCulture) + " " + product.metadata.isoCurrencyCode;
        }
    }
}
