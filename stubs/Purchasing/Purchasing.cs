// Stand-in for Unity IAP (UnityEngine.Purchasing): lists only the configured products that
// StandInStore.Prices names, with those prices; a purchase of a listed product fails as declined
// unless StandInStore.Pays, of any other as unavailable. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    // The test hooks: prices per product id, and whether a purchase is paid.
    public static class StandInStore
    {
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public static bool Pays;
    }

    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            // The module argument is ignored in this stub, while Unity IAP sets up its store from
            // it; every builder starts with an empty product list.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here; Unity keeps it in the product definition.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString) { localizedPriceString = priceString; }
        public string localizedPriceString { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, string price)
        {
            this.definition = definition;
            metadata = new ProductMetadata(price);
        }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] products) { all = products; }
        public Product[] all { get; }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        // Answers at once: the configured products that StandInStore.Prices names, with those prices.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = builder.products.Where(d => StandInStore.Prices.ContainsKey(d.id))
                .Select(d => new Product(d, StandInStore.Prices[d.id])).ToArray();
            StandInStoreController controller = new StandInStoreController(listener, new ProductCollection(products));
            Debug.Log("UnityPurchasing.Initialize: " + products.Length + " products");
            // Products missing from StandInStore.Prices are left out silently, and
            // OnInitializeFailed is never called, even with no products, where Unity IAP reports
            // NoProductsAvailable.
            listener.OnInitialized(controller, controller);
        }
    }

    internal class StandInStoreController : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;
        public StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            Debug.Log("Store purchase " + product.definition.id + (StandInStore.Pays ? ": paid" : ": declined"));
            if (!StandInStore.Pays)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
