/*
 * Adjust log verbosity levels that start at 1, so Verbose is 1 and Suppress is 7.
 */
namespace com.adjust.sdk
{
    [System.Serializable]
    public enum AdjustLogLevel
    {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }
}
