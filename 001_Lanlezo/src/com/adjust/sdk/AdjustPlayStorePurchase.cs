/*
 * Holds a Play Store purchase's product ID and purchase token in assembly-internal fields.
 */
namespace com.adjust.sdk
{
    public class AdjustPlayStorePurchase
    {
        internal string productId;

        internal string purchaseToken;
    }
}
