// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): the validator refuses every receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>A receipt the validator accepted (none is, in the stand-in).</summary>
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    /// <summary>Thrown when a receipt is not valid.</summary>
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Checks store receipts against the store keys. There are no keys in the stand-in (the Tangle
    /// data is empty), so Validate refuses every receipt with IAPSecurityException.
    /// </summary>
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Stand-in validator: no store key, every receipt is refused");
        }
    }
}
