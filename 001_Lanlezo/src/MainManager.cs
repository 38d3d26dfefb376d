using System;
using UnityEngine;

/// <summary>
/// Holds the player's boost pills.
/// </summary>
public class MainManager : Singleton<MainManager>
{
    [Serializable]
    public class Pills
    {
        [SerializeField] private int _pillCount;

        public int GetPillCount()
        {
            return _pillCount;
        }

        public void SetPillCount(int count)
        {
            _pillCount = count;
        }
    }

    [SerializeField] private Pills _pillCounter = new Pills();

    public Pills PillCounter => _pillCounter;
}
