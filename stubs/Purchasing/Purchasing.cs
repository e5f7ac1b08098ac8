// Stand-in for UnityEngine.Purchasing (Unity IAP): initializes at once with the builder's products; a purchase stays pending
// unless a test completes it with the internal StoreController.CompletePurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { ProductUnavailable }

    public class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : System.Collections.IEnumerable
    {
        /// <summary>
        /// Store-specific IDs are dropped here, while Unity IAP keeps them to map the product to
        /// each store.
        /// </summary>
        public void Add(string id, params string[] stores) { }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Array.Empty<object>().GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public ProductMetadata(string priceString) { localizedPriceString = priceString; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here; Unity IAP sets it from what the store reports for the product.
        /// </summary>
        public bool availableToPurchase => true;
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IPurchasingModule { }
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
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The modules passed in are ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type and store IDs are ignored here; only the product ID is kept.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    // The store every run talks to: prices as Unity's fake store shows them, no payment ever made by itself.
    internal class StoreController : IStoreController, IExtensionProvider
    {
        internal static StoreController last;
        internal readonly IStoreListener listener;
        internal readonly List<string> pending = new List<string>();
        public ProductCollection products { get; } = new ProductCollection();

        internal StoreController(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            foreach (var d in builder.products) products.list.Add(new Product(d, new ProductMetadata("$0.01")));
        }

        public void InitiatePurchase(string productId)
        {
            var p = products.WithID(productId);
            if (p == null) listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
            else pending.Add(productId);
        }

        internal PurchaseProcessingResult CompletePurchase(string productId)
        {
            pending.Remove(productId);
            return listener.ProcessPurchase(new PurchaseEventArgs(products.WithID(productId)));
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var c = StoreController.last = new StoreController(listener, builder);
            // OnInitialized is called before Initialize returns and initialization never fails
            // here; Unity IAP initializes asynchronously and may call OnInitializeFailed instead.
            listener.OnInitialized(c, c);
        }
    }
}
