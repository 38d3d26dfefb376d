using System.Numerics;
using UnityEngine.Events;

namespace Lanlezo.Core
{
    /// <summary>
    /// Raised with the new amount each time User.BigCoin is set.
    /// </summary>
    public class ChangeBigCoinEvent : UnityEvent<BigInteger>
    {
    }
}
