/*
 * Lists the areas, unlocks, upgrades and boosts that a rewarded ad can be tied to. Each member has
 * an explicit integer, so reordering lines never changes a member's number.
 */
namespace Lanlezo.LaunchOps.Ads
{
    public enum ERewardedPlacement
    {
        /// <summary>
        /// Zero is what an unassigned field of this type holds, so an unset placement reads as
        /// Unknown.
        /// </summary>
        Unknown = 0,
        Reception = 1,
        ER = 2,
        Room1 = 3,
        Room2 = 4,
        Room3 = 5,
        Room4 = 6,
        Room5 = 7,
        Room6 = 8,
        Room7 = 9,
        Room8 = 10,
        LeftHallway = 11,
        BackHallway = 12,
        RightHallway = 13,
        FrontHallway = 14,
        MiddleHallway = 15,
        Pharmacy = 16,
        Storage = 17,
        Chairs = 18,
        OR = 19,
        ORHallway = 20,
        /// <summary>
        /// Room1 has only a bed unlock. Rooms 2 to 8 each take a room unlock followed by a bed
        /// unlock in consecutive pairs, such as Room2 at 22 and 23.
        /// </summary>
        Room1BedUnlock = 21,
        Room2Unlock = 22,
        Room2BedUnlock = 23,
        Room3Unlock = 24,
        Room3BedUnlock = 25,
        Room4Unlock = 26,
        Room4BedUnlock = 27,
        Room5Unlock = 28,
        Room5BedUnlock = 29,
        Room6Unlock = 30,
        Room6BedUnlock = 31,
        Room7Unlock = 32,
        Room7BedUnlock = 33,
        Room8Unlock = 34,
        Room8BedUnlock = 35,
        ReceptionAIUnlock = 36,
        Reception2Unlock = 37,
        PharmacyUnlock = 38,
        PharmacyUpgrade = 39,
        NurseUnlock = 40,
        NurseUpgrade = 41,
        NextLevelUnlock = 42,
        RoomUpgradePremium = 43,
        StarLevelRewardBonus = 44,
        SpeedBoost = 45,
        /// <summary>
        /// Jumps to 99, which leaves 46 to 98 free for later placements.
        /// </summary>
        Office = 99,
    }
}
