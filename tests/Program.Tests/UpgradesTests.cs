/*
 * Drives the game scene through its upgrade features the way a player would: walking onto zones,
 * clicking buttons by hierarchy path, tapping the map and watching rewarded videos. Money comes
 * from the M cheat key, so each price is checked as a difference from 5000, and upgrade levels are
 * read from IntVariable assets. Restart(1) is called where bought nodes, the star level and the
 * progression must come back after a restart. Boot starts from scene 0 for the tests that need
 * loaded ads.
 */
using System.Linq;
using Obvious.Soap;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Upgrades, progression, the star level and the map, in the game scene the example builds.</summary>
public class UpgradesTests : EngineTest
{
    /// <summary>
    /// Path prefix of the upgrade screen, shared by its click targets.
    /// </summary>
    private const string Screen = "UI/UpgradeScreen/";

    /// <summary>
    /// Loads the game scene directly; with cheat false the player has no money.
    /// </summary>
    private static void LoadGame(bool cheat = true)
    {
        SceneManager.LoadScene("Game");
        Input.SetKey(KeyCode.M, cheat); // 5000 money
        // One frame lets the key be read and the scene's objects start.
        EngineLoop.Step(1f / 60f);
    }

    /// <summary>From scene 0, as a person starts the game: the ads are loaded by the time the game scene is.</summary>
    private static void Boot()
    {
        SceneManager.LoadScene(0);
        EngineLoop.Run(1f);
        Click("AppUpdateNotifyPopupView(Clone)/BTN_Update");
        // The 3 s after the update button cover the logo fade and the load of the game scene.
        EngineLoop.Run(3f);
    }

    /// <summary>A short touch at a screen point (the map camera shows the second hospital at 828, 960).</summary>
    private static void Tap(float x, float y)
    {
        // Began and Ended 0.2 s apart make a short tap, and the 0.5 s after it lets the map
        // respond.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
        EngineLoop.Run(0.2f);
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(x, y) });
        EngineLoop.Run(0.5f);
    }

    private static string Text(string path) => GameObject.Find(path).GetComponent<TMP_Text>().text;

    /// <summary>
    /// Upgrade levels are kept in IntVariable assets, so they are read from the asset.
    /// </summary>
    private static int Level(string name) => Resources.Load<IntVariable>("Upgrades/" + name).Value;

    /// <summary>
    /// Walks right then up onto the zone and waits 16 s for it to take the money and unlock.
    /// </summary>
    private static void BuyUnlockZoneA()
    {
        Walk(1, 0, 1.2f);
        Walk(0, 1, 1.2f);
        EngineLoop.Run(16f);
    }

    [Fact]
    public void UpgradeZoneFillsItsGaugeThenPaysAndLevelsUpOncePerVisitUntilTheLastLevel()
    {
        LoadGame();
        // Left then down brings the player onto the upgrade zone.
        Walk(-1, 0, 1.2f);
        Walk(0, -1, 1.2f);
        Assert.Equal(0, Level("SpeedLevel"));
        EngineLoop.Run(1f);
        // After one second the gauge is full: speed and treatment speed both reach level 1,
        // costing 50 and 60.
        Assert.Equal(1, Level("SpeedLevel"));
        Assert.Equal(1, Level("TreatmentSpeedLevel"));
        Assert.Equal(5000 - 50 - 60, Money);
        // Staying on the zone does not buy again; a new visit is needed.
        EngineLoop.Run(2f);
        Assert.Equal(1, Level("SpeedLevel"));

        // Two passes off and back onto the zone raise each level by one only, to 2, at prices 100
        // and 120.
        for (int visit = 0; visit < 2; visit++)
        {
            Walk(0, 1, 0.6f);
            Walk(0, -1, 0.6f);
            EngineLoop.Run(1.5f);
        }
        Assert.Equal(2, Level("SpeedLevel"));
        Assert.Equal(2, Level("TreatmentSpeedLevel"));
        Assert.Equal(5000 - 50 - 60 - 100 - 120, Money);
    }

    [Fact]
    public void UpgradeScreenSellsTheNextLevelsAndTheGameUsesThem()
    {
        LoadGame();
        Click("UI/UpgradeButton");
        // Speed level 1 costs 50, leaving 4950, and the next price shown is 100.
        Click(Screen + "PlayerView/Speed/Buy");
        Assert.Equal(4950, Money);
        Assert.Equal("100", Text(Screen + "PlayerView/Speed/Price"));
        Click(Screen + "PlayerView/TreatmentSpeed/Buy");
        Click(Screen + "NextPage");
        Click(Screen + "StaffView/TreatmentSpeed/Buy");
        Click(Screen + "StaffView/Employ/Buy");
        // Player treatment speed 60, staff treatment speed 80 and employ 90.
        Assert.Equal(4950 - 60 - 80 - 90, Money);
        // One staff treatment level gives a 1.25 multiplier, and one employ level brings the staff
        // count to 2.
        Assert.Equal(1.25f, UpgradeManager.Instance.StaffTreatmentSpeedMultiplier);
        Assert.Equal(2, UpgradeManager.Instance.StaffCount);

        // Clicking the dark background closes the screen.
        Click(Screen + "DarkBG");
        EngineLoop.Run(0.1f);
        Assert.False(GameObject.Find("UI/UpgradeScreen"));
        Transform player = Object.FindObjectOfType<PlayerControl>().transform;
        Walk(1, 0, 1f);
        // With the bought speed the player covers 1.5 times the base speed in one second, checked
        // within 5%.
        Assert.InRange(player.position.x, GameScene.PlayerSpeed * 1.5f * 0.95f, GameScene.PlayerSpeed * 1.5f * 1.05f);

        // At the reception, then at the first bed: he treats at the bought treatment speed (1.25).
        Walk(-1, 0, 1f);
        Walk(0, -1, 0.8f);
        Bed bed = Object.FindObjectsOfType<Bed>().First(b => b.name == "BedA");
        // Waits up to 12 s for a patient to be waiting in BedA.
        RunUntil(() => bed.IsWaiting, 12f);
        PatientControl patient = bed.CurrentPatient;
        Walk(1, 0, 0.8f);
        Walk(0, -1, 0.4f);
        // Treatment must finish within 0.8 of the base time, since 1 / 1.25 = 0.8.
        Assert.InRange(RunUntil(() => patient.PatientIllness.IsTreated, 3f), 0f, 0.8f * GameScene.TreatmentTime);
    }

    [Fact]
    public void EmployBoughtOnTheUpgradeScreenPutsTheOfficesSecondNurseToWorkBesideTheFirst()
    {
        LoadGame();
        // Up then left onto the office, then waits for its first nurse to appear.
        Walk(0, 1, 1.2f);
        Walk(-1, 0, 1.2f);
        RunUntil(() => GameObject.Find("Nurse"), 16f);
        Click("UI/UpgradeButton");
        Click(Screen + "NextPage");
        Click(Screen + "StaffView/Employ/Buy");
        Click(Screen + "StaffView/Speed/Buy");
        Click(Screen + "DarkBG");
        // Buying Employ brings the second nurse within 3 s.
        RunUntil(() => GameObject.Find("Nurse2"), 3f);

        Walk(1, 0, 1.2f);
        Walk(0, -1, 2.4f);
        var second = GameObject.Find("Nurse2").GetComponent<NurseAIControl>();
        // Waits until the second nurse has been given a bed.
        RunUntil(() => second.Bed, 10f);
        // She walks at the staff speed bought (1.25).
        Assert.Equal(5f * 1.25f, second.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        Bed bed = second.Bed;
        // Her patient leaves within 7 s, while the first nurse still holds a bed of her own.
        RunUntil(() => !bed.CurrentPatient, 7f);
        Assert.True(GameObject.Find("Nurse").GetComponent<NurseAIControl>().Bed);
    }

    [Fact]
    public void UpgradeScreenSellsNothingForTooLittleMoneyOrPastTheLastLevel()
    {
        LoadGame(cheat: false);
        Click("UI/UpgradeButton");
        // With no money the purchase is refused and the level stays 0.
        Click(Screen + "PlayerView/TreatmentSpeed/Buy");
        Assert.Equal(0, Level("TreatmentSpeedLevel"));

        Input.SetKey(KeyCode.M, true);
        EngineLoop.Step(1f / 60f);
        // Three clicks with two levels available: the third is refused past the last level, and
        // the price then reads MAX.
        for (int i = 0; i < 3; i++)
            Click(Screen + "PlayerView/TreatmentSpeed/Buy");
        Assert.Equal(2, Level("TreatmentSpeedLevel"));
        Assert.Equal(5000 - 60 - 120, Money);
        Assert.Equal("MAX", Text(Screen + "PlayerView/TreatmentSpeed/Price"));
    }

    [Fact]
    public void AdButtonsGrantTheLevelOnlyWhenTheVideoWasWatched()
    {
        Boot();
        Click("UI/UpgradeButton");
        // A watched video grants the level for free, so money stays 0 (Boot gives no cheat money).
        Click(Screen + "PlayerView/Speed/Ad");
        // Seven seconds let the video play through and close.
        EngineLoop.Run(7f);
        Assert.Equal(1, Level("SpeedLevel"));
        Assert.Equal(0, Money);

        // CloseNextEarly closes the next video before it counts as watched, so no level is
        // granted.
        MaxSdk.CloseNextEarly = true;
        Click(Screen + "PlayerView/Speed/Ad");
        EngineLoop.Run(7f);
        Assert.Equal(1, Level("SpeedLevel"));
    }

    [Fact]
    public void UpgradeTreeSellsItsNodesInOrderForMoneyAddsTheirBonusesAndIsRememberedAcrossARestart()
    {
        const string Tree = "UI/UpgradeTreePanel/";
        LoadGame(cheat: false);
        Click("UI/UpgradeTreeButton");
        // Opening the panel hides its button.
        Assert.False(GameObject.Find("UI/UpgradeTreeButton"));
        // Upgrade with no money does nothing, and Close hides the tree.
        Click(Tree + "Upgrade");
        Click(Tree + "Close");
        Assert.False(GameObject.Find(Tree + "UpgradeTree"));

        Input.SetKey(KeyCode.M, true);
        EngineLoop.Step(1f / 60f);
        Click("UI/UpgradeTreeButton");
        // The two nodes cost 100 and 200 and each adds 0.1, one to move speed and one to treatment
        // speed.
        Click(Tree + "Upgrade");
        Click(Tree + "Upgrade");
        EngineLoop.Step(1f / 60f);
        Assert.Equal(1 + 3, Object.FindObjectsOfType<UpgradeNode>().Length);
        var tree = Object.FindObjectOfType<UpgradeTreeManager>();
        Assert.Equal(5000 - 100 - 200, Money);
        Assert.Equal(0.1f, tree.MoveSpeedMultiplier);
        Assert.Equal(0.1f, tree.TreatmentSpeedMultiplier);
        // The next node costs 300.
        Assert.Equal("300", Text(Tree + "UpgradeTree/nodeCostText"));
        // The move-speed node's 0.1 is added to the player's speed.
        Walk(1, 0, 1f);
        // The 0.1 bonus makes the player cover 1.1 times the base speed in one second, checked
        // within 2%.
        Assert.InRange(Object.FindObjectOfType<PlayerControl>().transform.position.x, GameScene.PlayerSpeed * 1.1f * 0.98f, GameScene.PlayerSpeed * 1.1f * 1.02f);

        Restart(1);
        EngineLoop.Step(1f / 60f);
        Click("UI/UpgradeTreeButton");
        tree = Object.FindObjectOfType<UpgradeTreeManager>();
        Assert.Equal(0.1f, tree.MoveSpeedMultiplier);
        // After the restart the tree shows level 3 of 3 and keeps two nodes with a bonus.
        Assert.Equal("LEVEL 03/3", Text(Tree + "UpgradeTree/nodePriceText"));
        Assert.Equal(2, Object.FindObjectsOfType<UpgradeNode>().Count(n => n.BonusValue > 0));
        Click(Tree + "Upgrade");
        Click(Tree + "Upgrade");
        // The two clicks raise move speed by 0.2 while money falls only by 300, compared to four
        // decimals because the float sum is not exact.
        Assert.Equal(0.1f + 0.2f, tree.MoveSpeedMultiplier, 4);
        Assert.Equal(5000 - 100 - 200 - 300, Money);
    }

    [Fact]
    public void RoomUpgradeViewShowsTheRoomsOptionsAndBuyingOneLevelsTheRoomUpToItsLast()
    {
        const string View = "UI/RoomUpgradeView/";
        // Bit mask of the Patient layer, used to check whether the main camera draws patients.
        int patients = 1 << LayerMask.NameToLayer("Patient");
        LoadGame(cheat: false);
        Click("UI/RoomUpgradeButton");
        Assert.Equal("LEVEL 1", Text(View + "Level"));
        Assert.Equal(new[] { "100", "150" }, new[] { Text(View + "Slot0/Price"), Text(View + "Slot1/Price") });
        // Patients are hidden from the camera while the view is open.
        Assert.Equal(0, Camera.main.cullingMask & patients);
        // Slot1 costs 150 and there is no money, so the level stays 1.
        Click(View + "Slot1");
        Assert.Equal("LEVEL 1", Text(View + "Level"));

        Input.SetKey(KeyCode.M, true);
        EngineLoop.Step(1f / 60f);
        Click(View + "Slot1");
        Assert.Equal("LEVEL 2", Text(View + "Level"));
        Assert.Equal("200", Text(View + "Slot0/Price"));
        // The bought slot disappears and Slot0's price rises to 200.
        Assert.False(GameObject.Find(View + "Slot1"));
        Click(View + "Slot0");
        Assert.Equal(5000 - 150 - 200, Money);
        // After the last level the view closes, patients are drawn again and the button no longer
        // opens it.
        Assert.False(GameObject.Find(View + "Level"));
        Assert.Equal(patients, Camera.main.cullingMask & patients);
        Click("UI/RoomUpgradeButton");
        Assert.False(GameObject.Find(View + "Level"));
    }

    [Fact]
    public void AnUnlockRaisesTheProgressionAndGivesAStarThatFillsTheBarRaisesTheStarLevelAndItsRewardIsPaidOnce()
    {
        LoadGame();
        Assert.Equal("1", Text("UI/StarBar/txtStarLevel"));
        BuyUnlockZoneA();
        // The unlock raises MainProgress to 1 and shows the next progress column.
        Assert.Equal(1, Resources.Load<IntVariable>("Progress/MainProgress").Value);
        Assert.True(GameObject.Find("ProgressColumns/Progress2/Column2"));
        Assert.Equal("2", Text("UI/StarBar/txtStarLevel"));
        // The new star level starts with an empty bar and a reward of 100.
        Assert.Equal(0f, GameObject.Find("UI/StarBar/imgFill").GetComponent<Image>().fillAmount);
        Assert.Equal("100", Text("UI/StarBar/txtMoneyReward"));
        int money = Money;
        // Two claims and a video click pay the 100 only once.
        Click("UI/StarBar/Claim");
        Click("UI/StarBar/Claim");
        Click("UI/StarBar/RvReward");
        Assert.Equal(money + 100, Money);

        Restart(1);
        EngineLoop.Step(1f / 60f);
        // After the restart the star level is still 2 and the progress column remains.
        Assert.Equal("2", Text("UI/StarBar/txtStarLevel"));
        Assert.True(GameObject.Find("ProgressColumns/Progress1/Column1"));
    }

    [Fact]
    public void StarLevelRewardIsPaidTwiceOverOnlyWhenTheVideoWasWatched()
    {
        Boot();
        Input.SetKey(KeyCode.M, true);
        BuyUnlockZoneA();
        // A second unlock raises the star level to 3, whose reward is 200.
        Walk(1, 0, 1.2f);
        EngineLoop.Run(16f);
        Assert.Equal("3", Text("UI/StarBar/txtStarLevel"));
        int money = Money;
        MaxSdk.CloseNextEarly = true;
        Click("UI/StarBar/RvReward");
        EngineLoop.Run(7f);
        // A video closed early pays nothing.
        Assert.Equal(money, Money);
        Click("UI/StarBar/RvReward");
        EngineLoop.Run(7f);
        // A watched video pays the reward twice over, 2 × 200.
        Assert.Equal(money + 2 * 200, Money);
    }

    [Fact]
    public void MapZoneOpensTheMapWhereATappedHospitalShowsItsInfoAndGoingThereLoadsItsSceneAsTheMusicFades()
    {
        LoadGame();
        // Right then down onto the map zone opens the map.
        Walk(1, 0, 1.2f);
        Walk(0, -1, 1.2f);
        EngineLoop.Run(0.5f);
        Assert.True(MapHandler.Instance.IsOnMap);
        Tap(828, 960);
        Assert.Equal("Seaside Hospital", Text("Map/LevelInfo/Name"));
        // Exit closes only the info panel, and Close leaves the map.
        Click("Map/Exit");
        EngineLoop.Run(0.5f);
        Assert.False(GameObject.Find("Map/LevelInfo"));
        Click("Map/Close");
        EngineLoop.Run(1f);
        Assert.False(MapHandler.Instance.IsOnMap);

        // Stepping off and back onto the zone opens the map again.
        Walk(0, 1, 1.2f);
        Walk(0, -1, 1.2f);
        EngineLoop.Run(0.5f);
        Tap(828, 960);
        Click("Map/LevelInfo/Go");
        EngineLoop.Run(0.5f);
        // Half a second into the change the music is fading, between 0.3 and 0.7, and the game
        // scene is still active.
        Assert.InRange(GameObject.Find("Background Music").GetComponent<AudioSource>().volume, 0.3f, 0.7f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        EngineLoop.Run(1f);
        Assert.Equal("Hospital2", SceneManager.GetActiveScene().name);
        // Once Hospital2 has loaded, the music is back at full volume.
        Assert.Equal(1f, GameObject.Find("Background Music").GetComponent<AudioSource>().volume);
    }
}
