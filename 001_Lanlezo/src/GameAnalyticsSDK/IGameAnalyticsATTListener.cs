/*
 * Listener with one callback for each of four ATT authorization outcomes: not determined,
 * restricted, denied and authorized.
 */
using UnityEngine;

namespace GameAnalyticsSDK
{
    public interface IGameAnalyticsATTListener
    {
        void GameAnalyticsATTListenerNotDetermined();
        void GameAnalyticsATTListenerRestricted();
        void GameAnalyticsATTListenerDenied();
        void GameAnalyticsATTListenerAuthorized();
    }
}
