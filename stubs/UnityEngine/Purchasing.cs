// Stand-in for the Unity engine's in-app purchasing and the app store behind it. The store's
// listings are data (StoreListings.txt, one a product in the order they are added). Every purchase
// is declined as unpaid unless a test's own call approves the next one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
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
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is ignored and not kept in the definition, whereas Unity IAP's
            // ProductDefinition records it.
            products.Add(new ProductDefinition { id = id, storeSpecificId = id });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedDescription;
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IGooglePlayStoreExtensions
    {
    }

    public static class UnityPurchasing
    {
        internal static bool approved;

        /// <summary>
        /// The store answers on a later frame.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder.products);
            EngineHost.nextFrame.Add(() => listener.OnInitialized(store, store));
        }

        /// <summary>
        /// For tests only: the store takes payment for the next purchase.
        /// </summary>
        public static void ApproveNextPurchase()
        {
            approved = true;
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        public Store(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            string[] listings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "StoreListings.txt"));
            products.all = definitions.Select((d, i) => new Product
            {
                definition = d,
                availableToPurchase = true,
                metadata = new ProductMetadata { localizedDescription = listings[i].Split('\t')[0], localizedPriceString = listings[i].Split('\t')[1] }
            }).ToArray();
        }

        public void InitiatePurchase(Product product)
        {
            bool paid = UnityPurchasing.approved;
            UnityPurchasing.approved = false;
            EngineHost.nextFrame.Add(() =>
            {
                if (paid)
                {
                    // The PurchaseProcessingResult returned here is ignored, so Pending acts like
                    // Complete, whereas in Unity IAP a pending purchase stays open until the game
                    // confirms it.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Restoring always reports failure on the next frame and restores nothing, whatever
            // was bought before. Apple's restore in Unity IAP can report success.
            EngineHost.nextFrame.Add(() => callback(false));
        }
    }
}
