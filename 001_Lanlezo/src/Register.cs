using System;

/// <summary>
/// Where a running sequence registers the check that tells when it has finished.
/// </summary>
public static class Register
{
    public static Func<bool> IsSequenceFinish;

    /// <summary>
    /// True when no sequence is registered.
    /// </summary>
    public static bool InvokeIsSequenceFinish()
    {
        return IsSequenceFinish == null || IsSequenceFinish();
    }
}
