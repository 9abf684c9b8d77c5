// Stand-in store of Unity IAP (not a vendor class): the controller that answers purchases, and the test switch that makes them paid.
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// How the billing stand-in answers; reset by Host.Reset. A purchase is unpaid
    /// (OnPurchaseFailed with UserCancelled) unless a test sets Pays, in which case the product gets
    /// a placeholder receipt and ProcessPurchase is called.
    /// </summary>
    public static class StandInStore
    {
        /// <summary>When true, InitiatePurchase pays and calls ProcessPurchase. Default false.</summary>
        public static bool Pays;

        /// <summary>The product ids of the InitiatePurchase calls, in order.</summary>
        public static readonly List<string> Purchases = new List<string>();

        /// <summary>How many times UnityPurchasing.Initialize ran.</summary>
        public static int Initializations;

        static int transactions;

        static StandInStore()
        {
            Host.Resetting += Clear;
        }

        static void Clear()
        {
            Pays = false;
            Purchases.Clear();
            Initializations = 0;
            transactions = 0;
        }

        internal sealed class Extensions : IExtensionProvider
        {
        }

        internal sealed class Controller : IStoreController
        {
            readonly IStoreListener listener;

            internal Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    Debug.Log("Stand-in store: InitiatePurchase of a null product");
                    return;
                }
                Purchases.Add(product.definition.id);
                if (!Pays)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    return;
                }
                transactions++;
                product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"standin-" + transactions
                    + "\",\"Payload\":\"placeholder receipt of " + product.definition.id + "\"}";
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
