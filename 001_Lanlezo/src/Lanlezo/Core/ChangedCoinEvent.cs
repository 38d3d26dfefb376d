using UnityEngine.Events;

namespace Lanlezo.Core
{
    /// <summary>
    /// Raised with the new coin amount each time User.Coin changes.
    /// </summary>
    public class ChangedCoinEvent : UnityEvent<int>
    {
    }
}
