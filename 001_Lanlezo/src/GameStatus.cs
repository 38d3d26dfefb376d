using System;
using System.Collections.Generic;
using Obvious.Soap;
using UnityEngine;

/// <summary>
/// The game's economy settings: the rate money is made at, the wealth a start is measured by, and the
/// factor every camera tween waits by; the reception's staff and the parts unlocked for the first-time guide.
/// </summary>
public class GameStatus : Singleton<GameStatus>
{
    [Serializable]
    public class Stat
    {
        public float ValueTotal;
    }

    /// <summary>
    /// The parts unlocked for the first-time guide, by kind.
    /// </summary>
    [Serializable]
    public class UnlockGuide
    {
        private readonly List<TagCategory> _unlocked = new List<TagCategory>();

        public int UnlockedCountCategory(TagCategory category)
        {
            return _unlocked.FindAll(c => c == category).Count;
        }

        public void TryUnlockComponent(string category, Component component)
        {
            if (Enum.TryParse(category, out TagCategory unlocked))
                _unlocked.Add(unlocked);
        }
    }

    [SerializeField] private float _globalMoneyRate = 1f;
    [SerializeField] private Stat _wealthStat = new Stat();
    [SerializeField] private IntVariable _receptionAINurseSoap;
    private readonly UnlockGuide _unlockComponentGuideFT = new UnlockGuide();

    public static float TweenFactor { get; set; } = 1f;

    public float GlobalMoneyRate => _globalMoneyRate;
    public Stat WealthStat => _wealthStat;
    public UnlockGuide UnlockComponentGuideFT => _unlockComponentGuideFT;
    // How many work the reception desk; the reception zone works while it is not 0.
    public IntVariable ReceptionAINurseSoap => _receptionAINurseSoap;
}
