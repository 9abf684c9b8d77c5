// Stand-in for Unity IAP's store interfaces and enums (UnityEngine.Purchasing): IStoreListener, IStoreController, IExtensionProvider, IPurchasingModule.
namespace UnityEngine.Purchasing
{
    /// <summary>The game's receiver of the store's answers.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    /// <summary>The initialized store: its products, and purchases.</summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    /// <summary>Store-specific extensions (none in the stand-in).</summary>
    public interface IExtensionProvider
    {
    }

    /// <summary>A store module given to ConfigurationBuilder.</summary>
    public interface IPurchasingModule
    {
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    /// <summary>Why the store failed to start (the stand-in's store always starts).</summary>
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    /// <summary>Why a purchase failed (the stand-in's unpaid purchase: the player cancelled).</summary>
    public enum PurchaseFailureReason
    {
        UserCancelled
    }
}
