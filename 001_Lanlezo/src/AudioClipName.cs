/// <summary>
/// Names of sound clips: ten footsteps, a landing, equip sounds, bullet hits and three deaths, each
/// held as a constant string. The two arrays group the footstep and death names so a caller can
/// pick one by index.
/// </summary>
public class AudioClipName
{
    public const string FOOTSTEP_1 = "Player_Footstep_01";
    public const string FOOTSTEP_2 = "Player_Footstep_02";
    public const string FOOTSTEP_3 = "Player_Footstep_03";
    public const string FOOTSTEP_4 = "Player_Footstep_04";
    public const string FOOTSTEP_5 = "Player_Footstep_05";
    public const string FOOTSTEP_6 = "Player_Footstep_06";
    public const string FOOTSTEP_7 = "Player_Footstep_07";
    public const string FOOTSTEP_8 = "Player_Footstep_08";
    public const string FOOTSTEP_9 = "Player_Footstep_09";
    public const string FOOTSTEP_10 = "Player_Footstep_10";
    public const string LANDING = "Player_Land";

    public const string ARMOR_EQUIP = "S_ArmorEquip";
    public const string GUN_EQUIP = "S_GunEquip";
    public const string BULLET_HIT = "S_BulletHit";
    public const string BULLET_HIT_WALL = "S_BulletHitWall";
    public const string DEATH_1 = "S_Death";
    public const string DEATH_2 = "S_Death2";
    public const string DEATH_FEMALE = "S_DeathF";

    /// <summary>
    /// Holds the ten footstep names in order. Index 0 gives FOOTSTEP_1 and index 9 gives
    /// FOOTSTEP_10.
    /// </summary>
    public static readonly string[] FOOTSTEPS = new string[]
    {
        FOOTSTEP_1,
        FOOTSTEP_2,
        FOOTSTEP_3,
        FOOTSTEP_4,
        FOOTSTEP_5,
        FOOTSTEP_6,
        FOOTSTEP_7,
        FOOTSTEP_8,
        FOOTSTEP_9,
        FOOTSTEP_10,
    };

    /// <summary>
    /// Holds three death names: the two plain ones, then the female one at index 2.
    /// </summary>
    public static readonly string[] DEATHS = new string[]
    {
        DEATH_1,
        DEATH_2,
        DEATH_FEMALE,
    };
}
