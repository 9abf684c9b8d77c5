// Stand-in for GooglePlayTangle and AppleTangle: in the real project Unity IAP generates these with the obfuscated store key data; no key is made here.
namespace UnityEngine.Purchasing.Security
{
    /// <summary>The Google Play public key data (generated in the real project). No key here: empty.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    /// <summary>The Apple root certificate data (generated in the real project). No key here: empty.</summary>
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
