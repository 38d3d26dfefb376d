/*
 * Chooses the Adjust environment, where Sandbox is 0 and Production is 1.
 */
namespace com.adjust.sdk
{
    [System.Serializable]
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
