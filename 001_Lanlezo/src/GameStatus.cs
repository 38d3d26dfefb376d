using System;
using UnityEngine;

/// <summary>
/// The game's economy settings: the rate money is made at, the wealth a start is measured by, and the
/// factor every camera tween waits by.
/// </summary>
public class GameStatus : Singleton<GameStatus>
{
    [Serializable]
    public class Stat
    {
        public float ValueTotal;
    }

    [SerializeField] private float _globalMoneyRate = 1f;
    [SerializeField] private Stat _wealthStat = new Stat();

    public static float TweenFactor { get; set; } = 1f;

    public float GlobalMoneyRate => _globalMoneyRate;
    public Stat WealthStat => _wealthStat;
}
