/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing): StandardPurchasingModule, ConfigurationBuilder
 * and UnityPurchasing.Initialize, and the store behind them. Not Unity IAP and no real store: it
 * initializes, in a later frame, with the configured products; a purchase is answered in a later
 * frame as not paid (OnPurchaseFailed, UserCancelled), unless test code has set
 * UnityPurchasing.TestPaid, then as paid (ProcessPurchase with a receipt). Restoring finds nothing.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule _instance;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (_instance == null)
            {
                _instance = new StandardPurchasingModule();
            }
            return _instance;
        }

        /// <summary>Kept; the stand-in shows no store UI in any mode.</summary>
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();
        private readonly GooglePlayConfiguration _googlePlay = new GooglePlayConfiguration();

        private ConfigurationBuilder(StandardPurchasingModule module)
        {
            Module = module;
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }
            return new ConfigurationBuilder(module);
        }

        internal StandardPurchasingModule Module { get; private set; }

        internal List<ProductDefinition> Products
        {
            get { return _products; }
        }

        /// <summary>Adds a product to sell (a repeated id is ignored).</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("a product needs an id");
            }
            if (!_products.Exists(p => p.id == id))
            {
                _products.Add(new ProductDefinition(id, type));
            }
            return this;
        }

        /// <summary>The store configuration of that type (Google Play here), or null.</summary>
        public T Configure<T>() where T : IStoreConfiguration
        {
            if (_googlePlay is T)
            {
                return (T)(object)_googlePlay;
            }
            return default(T);
        }

        private sealed class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public string PublicKey;

            public void SetPublicKey(string key)
            {
                PublicKey = key;
            }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Only test code sets this: while true, purchases are answered as paid (ProcessPurchase
        /// with a receipt) instead of not paid. The game never sets it.
        /// </summary>
        public static bool TestPaid;

        /// <summary>Starts the store; in a later frame the listener gets OnInitialized with the configured products (or OnInitializeFailed when there are none).</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }
            var products = new List<Product>();
            foreach (ProductDefinition definition in builder.Products)
            {
                // Every configured product is marked available to purchase, whereas Unity IAP sets
                // availableToPurchase from what the store returns for each product.
                products.Add(new Product(definition, new ProductMetadata("-", definition.id), true));
            }
            Engine.Later(() =>
            {
                if (products.Count == 0)
                {
                    Engine.Log("[Store] initialize failed: no products");
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                Engine.Log("[Store] initialized with " + products.Count + " products");
                var store = new Store(listener, new ProductCollection(products.ToArray()));
                listener.OnInitialized(store, store);
            });
        }

        private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener _listener;
            private readonly ProductCollection _products;
            private Product _purchasing;

            public Store(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                _products = products;
            }

            public ProductCollection products
            {
                get { return _products; }
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    throw new ArgumentNullException("product");
                }
                if (_purchasing != null)
                {
                    Answer(product, "another purchase is under way", PurchaseFailureReason.ExistingPurchasePending);
                    return;
                }
                if (Array.IndexOf(_products.all, product) < 0 || !product.availableToPurchase)
                {
                    Answer(product, "not available", PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                _purchasing = product;
                bool paid = TestPaid;
                Engine.Later(() =>
                {
                    _purchasing = null;
                    if (!paid)
                    {
                        Engine.Log("[Store] purchase " + product.definition.id + ": not paid");
                        _listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                        return;
                    }
                    product.transactionID = Guid.NewGuid().ToString("N");
                    // The receipt's Payload is left empty, unlike a Unity IAP receipt, whose
                    // Payload carries the receipt data of the store that made the sale.
                    product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    Engine.Log("[Store] purchase " + product.definition.id + ": paid (test), transaction " + product.transactionID);
                    // The result is only logged, so a Pending answer is not held open, unlike
                    // Unity IAP, which keeps such a transaction unfinished until
                    // ConfirmPendingPurchase is called for it.
                    PurchaseProcessingResult result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    Engine.Log("[Store] purchase " + product.definition.id + ": " + result);
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                if (this is T)
                {
                    return (T)(object)this;
                }
                return default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    Engine.Log("[Store] restore: nothing to restore");
                    if (callback != null)
                    {
                        callback(true);
                    }
                });
            }

            private void Answer(Product product, string why, PurchaseFailureReason reason)
            {
                Engine.Later(() =>
                {
                    Engine.Log("[Store] purchase " + product.definition.id + ": " + why);
                    _listener.OnPurchaseFailed(product, reason);
                });
            }
        }
    }
}
