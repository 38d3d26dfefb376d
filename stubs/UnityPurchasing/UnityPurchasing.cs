// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no account behind it. Every purchase is declined unless
// a test's own call lets it through (TestStore, stand-in API); prices and what the account owns come from TestStore.
// A paid product gets a receipt in Unity's form, with a Google Play style payload.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum Result { True, False, Unsupported }

    /// <summary>Stand-in API, not Unity's: the store account behind the stand-in, cleared when the engine is.</summary>
    public static class TestStore
    {
        /// <summary>The store's price and ISO currency code per product id.</summary>
        public static readonly Dictionary<string, (decimal Price, string Currency)> Prices = new Dictionary<string, (decimal, string)>();

        /// <summary>The non-consumables and subscriptions the account owns; a paid one is added.</summary>
        public static readonly HashSet<string> Owned = new HashSet<string>();

        /// <summary>The products whose next purchase the account pays for; every other purchase is declined.</summary>
        public static readonly HashSet<string> WillPay = new HashSet<string>();

        static TestStore() => EngineLoop.Cleared += () => { Prices.Clear(); Owned.Clear(); WillPay.Clear(); };
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool hasReceipt => receipt != null;
    }

    public class ProductCollection
    {
        internal readonly List<Product> List = new List<Product>();

        public Product[] all => List.ToArray();

        public Product WithID(string id) => List.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>
        /// Each call gives a new module here, whereas Unity IAP returns one shared instance.
        /// </summary>
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        /// <summary>
        /// The module argument is ignored here, whereas Unity IAP uses it to set up the stores it
        /// configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once: the products with the store's prices and the receipts of what the account owns.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new Store(listener);
            foreach (ProductDefinition definition in builder.Products)
            {
                TestStore.Prices.TryGetValue(definition.id, out var price);
                // The price string here is the price with two decimals and then the ISO code, such
                // as "0.99 USD", whereas Unity IAP gives the store's own localized string.
                var product = new Product
                {
                    definition = definition,
                    metadata = new ProductMetadata
                    {
                        localizedPrice = price.Price,
                        isoCurrencyCode = price.Currency ?? "",
                        localizedPriceString = price.Currency == null ? "" : price.Price.ToString("0.00", CultureInfo.InvariantCulture) + " " + price.Currency
                    },
                };
                if (TestStore.Owned.Contains(definition.id)) Store.GiveReceipt(product);
                store.products.List.Add(product);
            }
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener _listener;

            public Store(IStoreListener listener) => _listener = listener;

            public ProductCollection products { get; } = new ProductCollection();

            /// <summary>A receipt in Unity's form, its payload as Google Play signs one (the signature left empty).</summary>
            internal static void GiveReceipt(Product product)
            {
                product.transactionID = Guid.NewGuid().ToString("N");
                string json = JsonSerializer.Serialize(new
                {
                    orderId = "GPA." + product.transactionID, packageName = Application.identifier, productId = product.definition.id,
                    purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture), purchaseToken = product.transactionID
                });
                string payload = JsonSerializer.Serialize(new { json, signature = "" });
                product.receipt = JsonSerializer.Serialize(new { Store = "TestStore", TransactionID = product.transactionID, Payload = payload });
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                {
                    _listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId }, metadata = new ProductMetadata() }, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!TestStore.WillPay.Remove(productId))
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                GiveReceipt(product);
                if (product.definition.type != ProductType.Consumable) TestStore.Owned.Add(productId);
                // The returned result is ignored here. In Unity IAP, Pending leaves the
                // transaction open until ConfirmPendingPurchase and delivers it again later.
                _listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }

    public class SubscriptionInfo
    {
        private readonly bool _subscribed;

        internal SubscriptionInfo(bool subscribed) => _subscribed = subscribed;

        public Result isSubscribed() => _subscribed ? Result.True : Result.False;
    }

    public class SubscriptionManager
    {
        private readonly Product _product;

        /// <summary>
        /// intro_json is ignored here, whereas Unity's SubscriptionManager reads introductory offer
        /// details from it.
        /// </summary>
        public SubscriptionManager(Product product, string intro_json) => _product = product;

        /// <summary>A subscription the account owns is subscribed; the stand-in's subscriptions do not expire.</summary>
        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo(_product.definition.type == ProductType.Subscription && _product.hasReceipt);
    }
}
