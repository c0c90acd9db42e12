/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the products it is given,
 * each with a price from its own table, and answers unpaid: nothing has a receipt and every purchase
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1
    }

    public enum PurchaseProcessingResult
    {
        Complete = 0
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined = 4
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable = 0
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public Product(string id, string price)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id };
            metadata = new ProductMetadata { localizedPriceString = price };
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool hasReceipt { get { return false; } }
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            ids.Add(id);
        }
    }

    public static class UnityPurchasing
    {
        private static readonly string[] prices = { "$0.99", "$1.99", "$2.99", "$4.99", "$1.49" };

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            for (int i = 0; i < builder.ids.Count; i++)
            {
                // Prices come from the fixed table by position and wrap around, so a sixth id gets
                // the first price again (5 % 5 = 0); in Unity IAP prices come from the store.
                store.products.all.Add(new Product(builder.ids[i], prices[i % prices.Length]));
            }
            // OnInitialized is called before Initialize returns, where Unity IAP calls it later,
            // once the store has answered.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener)
            {
                this.listener = listener;
            }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                Console.WriteLine("purchase " + product.definition.id + ": unpaid");
                // Every purchase fails as declined; Unity IAP would open the store's payment flow
                // and call ProcessPurchase when payment succeeds.
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
