/*
 * Init registers each product id under its type and starts Unity IAP with the single Instance as
 * the listener. The store then answers through OnInitialized or OnInitializeFailed, and both hand
 * the outcome to the callback given to Init. After initialization, the kept controller serves Buy,
 * Restore and product lookups, and the inventory starts from products that already hold receipts.
 * Each processed purchase, each failure and each restored product goes through Report, which
 * raises ProductPurchased; only successes are sent for receipt verification first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanlezo.Core.ServerVerifier;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Lanlezo.Core
{
    /// <summary>
    /// The app's store over Unity IAP: registers the products, buys and restores them, keeps what the account owns,
    /// and tells every purchase's outcome through ProductPurchased.
    /// </summary>
    public class LanlezoIAPManager : IStoreListener
    {
        /// <summary>
        /// Handlers receive the product id, whether it was bought, whether the receipt check
        /// passed, and the receipt by ref. A failure always arrives with both flags false.
        /// </summary>
        public delegate void PurchasedHandler(string productId, bool isPurchased, bool validReceipt, ref string receipt);

        public class Item
        {
            public string Id;
        }

        /// <summary>
        /// The non-consumables and subscriptions the account owns.
        /// </summary>
        public class Inventory
        {
            private readonly List<Item> _items = new List<Item>();

            public List<Item> GetProductListed() => _items;

            internal void Add(Product product)
            {
                // Consumables are never kept, and an id already listed is not added again, so
                // buying or restoring a non-consumable twice leaves one entry.
                if (product.definition.type != ProductType.Consumable && !_items.Exists(i => i.Id == product.definition.id))
                    _items.Add(new Item { Id = product.definition.id });
            }
        }

        public class IAPController
        {
            public IStoreController storeController;
        }

        /// <summary>
        /// Created when the type loads. Init gives this same instance to Unity IAP, so every store
        /// callback lands on it.
        /// </summary>
        public static LanlezoIAPManager Instance { get; } = new LanlezoIAPManager();

        public event PurchasedHandler ProductPurchased;

        private readonly Inventory _inventory = new Inventory();
        private readonly IAPController _controller = new IAPController();
        private Action<bool> _initCallback;

        /// <summary>
        /// Empty before OnInitialized has run; afterwards the ids are joined with ", ", e.g.
        /// products a and b give "a, b".
        /// </summary>
        public string _GetProductIDList => _controller.storeController == null ? "" : string.Join(", ", _controller.storeController.products.all.Select(p => p.definition.id));

        public static void Init(string[] consumable, string[] nonConsumable, string[] subscription, Action<bool> doneCallback)
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var id in consumable)
                builder.AddProduct(id, ProductType.Consumable);
            foreach (var id in nonConsumable)
                builder.AddProduct(id, ProductType.NonConsumable);
            // A null subscription array counts as none. The consumable and non-consumable arrays
            // are enumerated directly and must not be null.
            foreach (var id in subscription ?? new string[0])
                builder.AddProduct(id, ProductType.Subscription);

            // Stored before Initialize starts, because the outcome only comes later through
            // OnInitialized or OnInitializeFailed. A second Init replaces the earlier callback.
            Instance._initCallback = doneCallback;
            UnityPurchasing.Initialize(Instance, builder);
        }

        /// <summary>
        /// True once OnInitialized has stored the controller; Restore and Buy dereference it, so
        /// they need this first.
        /// </summary>
        public bool IsInitializedRestore() => _controller.storeController != null;

        /// <summary>
        /// Reports every product the account owns as purchased again.
        /// </summary>
        public void Restore()
        {
            // Only products with a receipt that are not consumables are reported. Each one goes
            // through Report and so through receipt verification again; the inventory is not
            // changed here.
            foreach (var product in _controller.storeController.products.all.Where(p => p.hasReceipt && p.definition.type != ProductType.Consumable))
                Report(product, true);
        }

        public Inventory GetInventory() => _inventory;

        public IAPController getIAPController() => _controller;

        /// <summary>
        /// The outcome comes back through ProcessPurchase or OnPurchaseFailed, not from this call.
        /// </summary>
        public void Buy(string productId) => _controller.storeController.InitiatePurchase(productId);

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller.storeController = controller;
            // Products owned at start are added before the callback runs, so the callback can
            // already read the inventory.
            foreach (var product in controller.products.all.Where(p => p.hasReceipt))
                _inventory.Add(product);
            _initCallback?.Invoke(true);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            DebugEx.LogError("IAP init failed : " + error);
            _initCallback?.Invoke(false);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent)
        {
            _inventory.Add(purchaseEvent.purchasedProduct);
            Report(purchaseEvent.purchasedProduct, true);
            // Complete tells Unity IAP the purchase is finished at once; the verification started
            // by Report does not keep the transaction pending.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            DebugEx.Log($"IAP purchase failed : {product.definition.id} {failureReason}");
            // Reported as not purchased, so it skips verification.
            Report(product, false);
        }

        /// <summary>
        /// A purchase's receipt is valid when the receipt server answers SUCCESS for it.
        /// </summary>
        private void Report(Product product, bool isPurchased)
        {
            var receipt = product.receipt;
            if (!isPurchased)
            {
                ProductPurchased?.Invoke(product.definition.id, false, false, ref receipt);
                return;
            }
            // The verifier gets the app's bundle id, the product id, the transaction id, the
            // receipt JSON's Payload field Base64-encoded, and the whole receipt. Only a SUCCESS
            // code makes validReceipt true. A handler that reassigns receipt through ref changes
            // this local copy, not product.receipt.
            new ReceiptVerifier().Verify(code => ProductPurchased?.Invoke(product.definition.id, true, code == ReceiptVerifier.ECode.SUCCESS, ref receipt),
                Application.identifier, product.definition.id, product.transactionID, JSON.Parse(receipt)["Payload"].Value.EncodeToBase64(), receipt);
        }
    }
}
