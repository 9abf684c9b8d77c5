// Stand-in for Unity IAP's set-up (UnityPurchasing, ConfigurationBuilder, StandardPurchasingModule): a store with placeholder prices, no network.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    /// <summary>The standard store module.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    /// <summary>Collects the products the store is to offer.</summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adds a product whose store id is its id (a second add of the same id replaces it).</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.RemoveAll(d => d.id == id);
            Products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    /// <summary>Starts the store.</summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls listener.OnInitialized at once with a controller holding the builder's products.
        /// Their metadata are placeholders: the n-th product (from 0) costs "$(n).99" USD, its title
        /// and description name its id.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = new Product[builder.Products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                ProductDefinition d = builder.Products[i];
                decimal price = i + 0.99m;
                products[i] = new Product(d, new ProductMetadata(
                    "$" + price.ToString("0.00", CultureInfo.InvariantCulture),
                    "Product " + d.id,
                    "Placeholder description of " + d.id,
                    "USD",
                    price));
            }
            StandInStore.Initializations++;
            listener.OnInitialized(new StandInStore.Controller(listener, new ProductCollection(products)), new StandInStore.Extensions());
        }
    }
}
