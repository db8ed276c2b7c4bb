// Stand-in for UnityEngine.Purchasing (Unity IAP package), for running without Unity: a billing stand-in that answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }
    /// <summary>
    /// Only Complete exists here; Unity IAP also has Pending, which leaves a purchase unfinished
    /// until the store controller's ConfirmPendingPurchase is called.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored here, unlike Unity IAP, which uses them to pick the store.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        internal Product(string id, ProductType type)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id, type = type };
            // No real store is asked, so the "price" only names the product.
            metadata = new ProductMetadata { localizedPriceString = "0.00 (" + id + ")" };
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here, unlike Unity IAP, where the store decides whether a product can be
        /// bought.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }

        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    /// <summary>
    /// Initialize answers at once with one product per AddProduct. Every purchase is declined
    /// (OnPurchaseFailed, PaymentDeclined) unless a test called PayNextPurchaseForTest first: then
    /// the next purchase gets a receipt and goes to ProcessPurchase.
    /// </summary>
    public static class UnityPurchasing
    {
        internal static bool s_PayNext;

        public static void PayNextPurchaseForTest() { s_PayNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized runs before Initialize returns, unlike Unity IAP, which reports
            // initialization later, once the store has answered.
            listener.OnInitialized(new StoreController(listener, builder.products.ToArray()), new ExtensionProvider());
        }

        sealed class ExtensionProvider : IExtensionProvider { }

        sealed class StoreController : IStoreController
        {
            readonly IStoreListener m_Listener;

            public StoreController(IStoreListener listener, Product[] products)
            {
                m_Listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (!s_PayNext)
                {
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                s_PayNext = false;
                product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
                m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
