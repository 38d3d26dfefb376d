/*
 * Holds an App Store purchase's transaction ID, product ID and receipt in assembly-internal
 * fields.
 */
namespace com.adjust.sdk
{
    public class AdjustAppStorePurchase
    {
        internal string transactionId;

        internal string productId;

        internal string receipt;
    }
}
