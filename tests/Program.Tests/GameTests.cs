/*
 * Tests the player's movement and the shared systems of the "Game" scene: carrying, gauge zones,
 * money stacks and saved money, unlock zones and the map button, camera and arrow guidance,
 * settings, audio and object pooling. The player is moved only through timed stick input, so
 * positions follow from walk durations and PlayerSpeed, and zones are reached by fixed routes from
 * the spawn point. Restart(1) followed by one frame reloads the scene to show which values come
 * back from saved state. Haptic calls are checked through the list that
 * AndroidDevice.HapticFeedback records.
 */
using System.Linq;
using CandyCoded.HapticFeedback;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The player, zones, money and unlocking, in the game scene the example builds. The stick pushed right walks
/// the player +x, pushed down +z, up -z (the scene's camera looks along +z).</summary>
public class GameTests : EngineTest
{
    /// <summary>
    /// The value recorded for a medium haptic, the same one HapticsTests names.
    /// </summary>
    private const int MEDIUM = 1;

    /// <summary>
    /// A gauge zone whose only action is counting, so a test can see how many times a full gauge
    /// fires.
    /// </summary>
    private class CountingGaugeZone : GaugeZone
    {
        public int Actions;

        protected override void PerformGaugeAction() => Actions++;
    }

    private static void LoadGame()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Step(1f / 60f);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds inactive objects, so locked beds and hidden zones
    /// can be checked; First throws when no object has the name.
    /// </summary>
    private static GameObject Find(string name) => Object.FindObjectsOfType<Transform>(true).First(t => t.name == name).gameObject;

    /// <summary>From the start: to the start money zone, then the first unlock zone.</summary>
    private static void CollectStartBonusAndBuyFirstZone()
    {
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Walk(1, 0, 1.2f);
        EngineLoop.Run(14f);
    }

    [Fact]
    public void JoystickWalksThePlayerFacingTheWayAndStopsWithoutInput()
    {
        LoadGame();
        Transform player = Object.FindObjectOfType<PlayerControl>().transform;
        Walk(1, 0, 1f);
        // One second at full right stick must move x by PlayerSpeed within 5%, keep z at 0 to
        // three decimals and turn the player to face +x within 1°.
        Assert.InRange(player.position.x, GameScene.PlayerSpeed * 0.95f, GameScene.PlayerSpeed * 1.05f);
        Assert.Equal(0f, player.position.z, 3);
        Assert.True(Vector3.Angle(player.forward, Vector3.right) < 1f);
        Vector3 stopped = player.position;
        // With no input the position must not change at all.
        EngineLoop.Run(0.5f);
        Assert.Equal(stopped, player.position);

        // A refutil zone walked through with empty hands leaves the stick in charge: let go, the player stops there.
        var refutil = new GameObject("RefutilZone");
        // Built like a scene zone: the Zone tag, a 2-unit trigger box and the RefutilZone
        // component, placed 3 units along +z, the way the stick pushed down walks.
        refutil.tag = "Zone";
        refutil.transform.position = player.position + new Vector3(0, 0, 3);
        var box = refutil.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2, 2, 2);
        refutil.AddComponent<RefutilZone>();
        Walk(0, -1, 0.6f);
        stopped = player.position;
        EngineLoop.Run(0.5f);
        Assert.Equal(stopped, player.position);

        // The camera tilted down at the floor: pushed up, the player walks on the ground, upright.
        Camera.main.transform.rotation = Quaternion.Euler(45, 0, 0);
        // Awake is sent again after the tilt, so whatever the player control sets up there is
        // redone for the new camera angle; walking must then keep y at 0 and cover PlayerSpeed
        // along -z in 1 s.
        player.SendMessage("Awake");
        Walk(0, 1, 1f);
        Assert.Equal(0f, player.position.y, 3);
        Assert.InRange(stopped.z - player.position.z, GameScene.PlayerSpeed * 0.95f, GameScene.PlayerSpeed * 1.05f);
        Assert.True(Vector3.Angle(player.forward, -Vector3.forward) < 1f);
    }

    [Fact]
    public void CarriedItemsPutDownFlyToTheirTargetTheBottomOneIsGoneOnceLandedAndTheLastEndsTheCarry()
    {
        LoadGame();
        PlayerManager manager = PlayerManager.Instance;
        new GameObject("PatientHolder").AddComponent<PatientHolder>();
        Transform target = new GameObject("Target").transform;
        // Two clones of the scene's Stack object are picked up one after the other; each gets a
        // BoxCollider first, and one second of play lets them settle on the player.
        GameObject[] items = Enumerable.Range(0, 2).Select(_ => Object.Instantiate(Find("Stack"))).ToArray();
        foreach (GameObject item in items)
        {
            item.AddComponent<BoxCollider>();
            manager.GetStack(item);
        }
        EngineLoop.Run(1f);

        // RemoveBottomStack reparents the bottom item to the target at once; Unity's bool test on
        // the object shows it still alive after 0.1 s and destroyed by 0.3 s, while one item is
        // still carried.
        manager.RemoveBottomStack(target);
        EngineLoop.Run(0.1f);
        Assert.True(items[0]);
        Assert.Same(target, items[0].transform.parent);
        EngineLoop.Run(0.2f);
        Assert.False(items[0]);
        Assert.True(manager.IsCarryingStack);

        int added = 0;
        // The callback passed to RemoveTopStack must run exactly once, and removing the last item
        // clears IsCarryingStack; this item stays under the target.
        manager.RemoveTopStack(target, () => added++);
        EngineLoop.Run(0.3f);
        Assert.Equal(1, added);
        Assert.False(manager.IsCarryingStack);
        Assert.Same(target, items[1].transform.parent);
    }

    [Fact]
    public void GaugeZoneFillsWhileThePlayerStandsInItFiresOnceAndStartsOverOnTheNextVisit()
    {
        LoadGame();
        var zone = GameScene.Zone<CountingGaugeZone>("GaugeZone", null, new Vector3(0, 0, 6));
        var canvas = new GameObject("GaugeCanvas").AddComponent<Canvas>();
        var gauge = new GameObject("Gauge").AddComponent<Image>();
        // Set returns the zone, so the calls chain to inject the canvas, the gauge image and a
        // GAUGE_MAX_TIME of 1 s into the zone's fields.
        GameScene.Set(GameScene.Set(GameScene.Set(zone, "_gaugeCanvas", canvas), "_gauge", gauge), "GAUGE_MAX_TIME", 1f);

        // Trace: only part of the 1.2 s walk is spent inside the zone, so with a 1 s gauge the
        // fill lies between 0.3 and 0.7 and no action has fired; 2 s more fills it and fires
        // exactly once, not again while the player stays.
        Walk(0, -1, 1.2f);
        Assert.InRange(gauge.fillAmount, 0.3f, 0.7f);
        Assert.Equal(0, zone.Actions);
        EngineLoop.Run(2f);
        Assert.Equal(1, zone.Actions);

        // Leaving hides the canvas; on the next visit the fill starts over, so after the same walk
        // it is under 0.7 rather than full, and one more second gives the second action.
        Walk(0, 1, 1.2f);
        Assert.False(canvas.gameObject.activeSelf);
        Walk(0, -1, 1.2f);
        Assert.InRange(gauge.fillAmount, 0.1f, 0.7f);
        EngineLoop.Run(1f);
        Assert.Equal(2, zone.Actions);
    }

    [Fact]
    public void MoneyPaidIntoAStackGoesToThePlayerInItsZoneShowsAndOutlivesARestart()
    {
        LoadGame();
        MoneyStack stack = Find("MoneyStack").GetComponent<MoneyStack>();
        // The bed argument is a fresh transform; the 240 paid in sits on the stack for a second
        // before the player walks left into its zone.
        stack.ProduceMoney(240, new GameObject("Bed").transform);
        EngineLoop.Run(1f);
        Walk(-1, 0, 1.2f);
        EngineLoop.Run(1f);
        // Both the total and the MoneyText label must read 240.
        Assert.Equal(240, Money);
        Assert.Equal("240", Find("MoneyText").GetComponent<TextMeshProUGUI>().text);

        // A second payment waits on the stack until the player comes back.
        stack.ProduceMoney(120, new GameObject("Bed").transform);
        EngineLoop.Run(1f);
        Assert.Equal(240, Money);
        // Walking out and back in again is what collects the waiting 120: 240 + 120 = 360.
        Walk(1, 0, 1.2f);
        Walk(-1, 0, 1.2f);
        EngineLoop.Run(1f);
        Assert.Equal(360, Money);

        // The reload must bring back the 360 from saved state.
        Restart(1);
        EngineLoop.Step(1f / 60f);
        Assert.Equal(360, Money);
    }

    [Fact]
    public void MapButtonBuysTheMostExpensiveZoneAtOnce()
    {
        LoadGame();
        // The click works with no money collected: zone A and BedA are unlocked and Money stays at
        // 0.
        Find("MapButtonUnlock").GetComponent<UnityEngine.UI.Button>().Click();
        Assert.True(Find("UnlockZoneA").GetComponent<UnlockZone>().IsZoneUnlocked); // zone B, in the locked area, has no price yet
        Assert.True(Find("BedA").activeSelf);
        Assert.Equal(0, Money);
    }

    [Fact]
    public void UnlockZoneTakesThePriceThenUnlocksVibratesAndIsRememberedAndTooLittleMoneyLeavesItPartlyPaid()
    {
        LoadGame();
        Assert.False(Find("BedA").activeSelf);
        Assert.False(Find("AreaB").activeSelf);
        // 1.2 s up reaches the start money zone, which pays 240 within 2 s and nothing more while
        // the player stays.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Assert.Equal(240, Money);
        EngineLoop.Run(2f);
        Assert.Equal(240, Money);

        // At the first unlock zone 14 s of standing takes 100 of the 240, leaving 140; it unlocks
        // BedA and AreaB, hides itself and the start money and records one medium haptic.
        Walk(1, 0, 1.2f);
        EngineLoop.Run(14f);
        Assert.Equal(140, Money);
        Assert.True(Find("BedA").activeSelf);
        Assert.True(Find("AreaB").activeSelf);
        Assert.False(Find("UnlockZoneA").activeSelf);
        Assert.False(Find("StartMoney").activeSelf);
        Assert.True(Find("UnlockZoneB").activeInHierarchy);
        Assert.Equal(new[] { MEDIUM }, AndroidDevice.HapticFeedback);

        // After a restart the unlock and the spent start bonus are remembered, and BedB is still
        // locked.
        Restart(1);
        EngineLoop.Step(1f / 60f);
        Assert.Equal(140, Money);
        Assert.True(Find("BedA").activeSelf);
        Assert.False(Find("UnlockZoneA").activeSelf);
        Assert.False(Find("StartMoney").activeSelf);
        Assert.False(Find("BedB").activeSelf);

        // At zone B all 140 goes in, yet CurrentCost still reads 140, so its price was 280; the
        // zone stays partly paid and BedB stays locked.
        Walk(1, 0, 2.4f);
        Walk(0, 1, 1.2f);
        EngineLoop.Run(20f);
        UnlockZone zoneB = Find("UnlockZoneB").GetComponent<UnlockZone>();
        Assert.Equal(0, Money);
        Assert.Equal(140, zoneB.CurrentCost);
        Assert.False(zoneB.IsZoneUnlocked);
        Assert.False(Find("BedB").activeSelf);
    }

    [Fact]
    public void ArrowPointsAtTheNextUnlockUntilItIsDoneAndTheCameraFollowsThePlayerAndToursToTheNextUnlock()
    {
        LoadGame();
        Transform camera = Camera.main.transform, player = Object.FindObjectOfType<PlayerControl>().transform;
        // The camera must keep this offset from the player while walking.
        Vector3 offset = camera.position - player.position;
        Walk(1, 0, 0.6f);
        Assert.Equal(player.position + offset, camera.position);

        // A touch that begins and ends over two frames sends the camera on a short tour: 0.5 s
        // later it sits at UnlockBAt plus the offset, and by 1.5 s it is back on the player.
        Input.SetTouches(new Touch { phase = TouchPhase.Began });
        EngineLoop.Step(1f / 60f);
        Input.SetTouches(new Touch { phase = TouchPhase.Ended });
        EngineLoop.Run(0.5f);
        Assert.Equal(GameScene.UnlockBAt + offset, camera.position);
        EngineLoop.Run(1f);
        Assert.Equal(player.position + offset, camera.position);
        // The delay camera shows its target for the duration, then the player again.
        var delayCam = new GameObject("CM Delay").AddComponent<Cinemachine.CinemachineVirtualCamera>();
        delayCam.followOffset = offset;
        delayCam.enabled = false;
        var target = new GameObject("Target").transform;
        target.position = GameScene.UnlockBAt;
        // Set swaps delayCam into the manager's _firstNurseCam field; with the arguments 0.5 and 1
        // the camera must be on the target after 1 s and back on the player after 2 s.
        CameraManager.Instance.Set("_firstNurseCam", delayCam).TriggerFirstSpawnDelayCam(target, 0.5f, 1f);
        EngineLoop.Run(1f);
        Assert.Equal(target.position + offset, camera.position);
        EngineLoop.Run(1f);
        Assert.Equal(player.position + offset, camera.position);

        Input.SetKey(KeyCode.M, true);
        Walk(1, 0, 0.6f);
        Walk(0, 1, 1.2f);
        // Once zone A is bought, the arrow must sit 7 units above unlock B with its Arrow child
        // shown.
        EngineLoop.Run(14f);
        ArrowObject arrow = ArrowManager.Instance.CurrentArrow;
        Assert.Equal(GameScene.UnlockBAt + new Vector3(0, 7, 0), arrow.transform.position);
        Assert.True(arrow.transform.Find("Arrow").gameObject.activeSelf);

        Walk(1, 0, 1.2f);
        // Once zone B is bought, BedB is active and the arrow object is destroyed, so its bool
        // test reads false.
        EngineLoop.Run(16f);
        Assert.True(Find("BedB").activeSelf);
        Assert.False(arrow);
    }

    [Fact]
    public void SettingsButtonsSilenceMusicAndSoundAndStopVibrationAndAreRemembered()
    {
        LoadGame();
        foreach (string toggle in new[] { "ToggleBGMVolume", "ToggleSFXVolume", "ToggleHaptic" })
            Find(toggle + "Button").GetComponent<Button>().Click();
        EngineLoop.Run(0.5f);
        AssertSilent();

        Restart(1);
        EngineLoop.Step(1f / 60f);
        AssertSilent();
        Input.SetKey(KeyCode.M, true);
        Walk(1, 0, 1.2f);
        Walk(0, 1, 1.2f);
        EngineLoop.Run(14f);
        // After the restart, buying zone A must leave no haptic entry, since haptics stay off.
        Assert.True(Find("BedA").activeSelf);
        Assert.Empty(AndroidDevice.HapticFeedback);

        // Used before and after the restart: all five manager audio sources at volume 0, haptics
        // off, and all three toggles drawn off with the circle left of centre.
        static void AssertSilent()
        {
            AudioSource[] sources = Find("Managers").GetComponentsInChildren<AudioSource>();
            Assert.Equal(5, sources.Length);
            Assert.All(sources, s => Assert.Equal(0f, s.volume));
            Assert.False(SettingsManager.Instance.IsHapticOn);
            Assert.Equal(3, Object.FindObjectsOfType<SettingsToggle>().Count(t => t.transform.Find("OffText").gameObject.activeSelf
                && !t.transform.Find("OnText").gameObject.activeSelf && t.transform.Find("Circle").localPosition.x < 0));
        }
    }

    [Fact]
    public void AudioManagerPlaysNamedEffectsAndPoolManagerHandsOutAndTakesBackById()
    {
        LoadGame();
        // The money sound plays the clip named moneySFXPool2 on moneyAudioSource until
        // StopMoneySFX; UNLOCK plays on the separate uninterrupted source.
        AudioManager.Instance.PlayMoneySFX(SFX.MONEY_CHECK_IN);
        AudioSource money = Find("moneyAudioSource").GetComponent<AudioSource>();
        Assert.Equal("moneySFXPool2", money.clip.name);
        Assert.True(money.isPlaying);
        AudioManager.Instance.StopMoneySFX();
        Assert.False(money.isPlaying);
        AudioManager.Instance.PlayOneShotSFX(SFX.UNLOCK);
        Assert.True(Find("uninterruptedAudioSource").GetComponent<AudioSource>().isPlaying);

        // Five Money objects come out distinct and active; a returned one is deactivated and is
        // the next one handed out; the Arrow id must give null.
        GameObject[] bills = Enumerable.Range(0, 5).Select(_ => PoolManager.Instance.GetObject(PoolID.Money)).ToArray();
        Assert.Equal(5, bills.Distinct().Count());
        Assert.All(bills, b => Assert.True(b.activeSelf));
        PoolManager.Instance.ReturnObject(bills[0]);
        Assert.False(bills[0].activeSelf);
        Assert.Same(bills[0], PoolManager.Instance.GetObject(PoolID.Money));
        Assert.Null(PoolManager.Instance.GetObject(PoolID.Arrow));
    }
}
