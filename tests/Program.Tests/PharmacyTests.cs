/*
 * Drives the pharmacy in the game scene: buying it, making med kits in the drug zone, shelving
 * them, selling to queued patients, the med nurse, room upgrades and the trash zone.
 * BuyPharmacyAndGoToDrugZone gives every test the same start: start money collected, the pharmacy
 * paid for and the player in the drug zone. Kits pass from drugReadyList, carried by the player,
 * to the shelf's drugBoxList that DrugLeft counts, while databaseCurMedAmount counts down as kits
 * are made. PharmacyManager holds the sale queue, a reserve queue and the shelf state that
 * SellDrug works on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The pharmacy in the game scene: bought at its unlock zone, med kits made in the drug zone and shelved at the
/// deliver zone, sold to the queued patients, the room's level, the trash zone. The stick pushed right walks the player
/// +x, pushed down +z (see GameTests).</summary>
public class PharmacyTests : EngineTest
{
    private static T Find<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).First(c => c.name == name);
    /// <summary>
    /// Looked up on every read, inactive objects included.
    /// </summary>
    private static DrugShelf Shelf => Find<DrugShelf>("DrugShelf");

    /// <summary>Loads the game, collects the start money, buys the pharmacy and walks into the drug zone.</summary>
    private static void BuyPharmacyAndGoToDrugZone()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Step(1f / 60f);
        // 1.2 s up and 2 s standing collect the start money; 1.8 s more reaches the pharmacy's
        // unlock zone, and 3.6 s right after the purchase reaches the drug zone.
        Walk(0, 1, 1.2f);
        EngineLoop.Run(2f);
        Walk(0, 1, 1.8f);
        RunUntil(() => Find<UnlockZone>("PharmacyUnlockZone").IsZoneUnlocked, 20f);
        Walk(1, 0, 3.6f);
    }

    [Fact]
    public void BuyingThePharmacyOpensItsRoomsAndAKitMadeInTheDrugZoneIsCarriedToTheShelf()
    {
        BuyPharmacyAndGoToDrugZone();
        Assert.True(PharmacyManager.Instance.UnlockedPharmacy);
        Assert.True(GameObject.Find("DrugRoom").activeSelf && GameObject.Find("PharmacyRoom").activeSelf);
        // One kit must be made within MedKitTime plus 0.1 s; databaseCurMedAmount then reads 19
        // and the kit hangs under the player.
        RunUntil(() => Shelf.drugReadyList.Count == 1, GameScene.MedKitTime + 0.1f);
        Assert.Equal(19, Shelf.databaseCurMedAmount.Value);
        Assert.Equal(PlayerManager.Instance.PlayerTransform, Shelf.drugReadyList.First.Value.transform.parent);
        // 1.2 s right reaches the deliver zone; within 1 s the kit moves to the shelf, so DrugLeft
        // and drugBoxList both count 1.
        Walk(1, 0, 1.2f);
        RunUntil(() => Shelf.DrugLeft.Value == 1, 1f);
        Assert.Empty(Shelf.drugReadyList);
        Assert.Equal(Shelf.DrugLeft.Value, Shelf.drugBoxList.Count);

        // Kept after a restart, with nothing to pay; both rooms open, the chairs' check is set up 3 s on.
        Restart(1);
        EngineLoop.Step(1f / 60f);
        Assert.True(PharmacyManager.Instance.UnlockedPharmacy);
        Assert.True(GameObject.Find("DrugRoom").activeSelf && GameObject.Find("PharmacyRoom").activeSelf);
        Assert.False(Find<UnlockZone>("PharmacyUnlockZone").gameObject.activeSelf);
        RunUntil(() => Find<UnlockCheck>("PharmacyChairs").IsUnlocked, 3.1f);
    }

    [Fact]
    public void ATreatedPatientWhoNeedsDrugsQueuesAndThePlayerSellsHerOneFromTheShelf()
    {
        BuyPharmacyAndGoToDrugZone();
        RunUntil(() => Shelf.drugReadyList.Count == 1, GameScene.MedKitTime + 0.1f);
        Walk(1, 0, 1.2f);
        RunUntil(() => Shelf.DrugLeft.Value == 1, 1.5f);
        // Route down to the reception, then into BedA's zone once her bed is waiting, so the
        // treated patient joins the pharmacy queue.
        Walk(-1, 0, 4.8f);
        Walk(0, -1, 4.2f);
        RunUntil(() => Find<Bed>("BedA").IsWaiting, 15f);
        Walk(1, 0, 1.2f);
        Walk(0, -1, 0.6f);
        RunUntil(() => PharmacyManager.Instance.GetTopOfQueue() != null, 5f);
        PatientControl patient = PharmacyManager.Instance.GetTopOfQueue();
        // Route to the pharmacy zone: the sale empties both the shelf and the queue, and walking
        // right into the stack collects the payment.
        Walk(0, -1, 1.2f);
        Walk(1, 0, 2.4f);
        Walk(0, 1, 1.8f);
        RunUntil(() => Shelf.DrugLeft.Value == 0, 3f);
        Assert.Null(PharmacyManager.Instance.GetTopOfQueue());
        Assert.True(PharmacyManager.Instance.EmptyShelf);
        int money = PlayerManager.Instance.TotalMoney;
        Walk(1, 0, 1.2f);
        RunUntil(() => PlayerManager.Instance.TotalMoney > money, 3f);
        RunUntil(() => !patient, 15f);
    }

    [Fact]
    public void ASaleMovesTheQueueUpAndTheReserveTakesTheLastSlotAndAnEmptyShelfSellsNothing()
    {
        BuyPharmacyAndGoToDrugZone();
        // Two kits take up to 2 × MedKitTime, and both are shelved.
        RunUntil(() => Shelf.drugReadyList.Count == 2, 2 * GameScene.MedKitTime + 0.1f);
        Walk(1, 0, 1.2f);
        RunUntil(() => Shelf.DrugLeft.Value == 2, 2f);
        PharmacyManager pharmacy = PharmacyManager.Instance;
        // Any four scene patients will do; three fill the queue and the fourth goes to the
        // reserve.
        PatientControl[] p = UnityEngine.Object.FindObjectsOfType<PatientControl>().Take(4).ToArray();
        Assert.Equal(4, p.Length);
        for (int i = 0; i < 3; i++)
            pharmacy.AddToPharmacyQueue(p[i]);
        Assert.True(pharmacy.PharmacyQueueFullCheck());
        pharmacy.AddToReserveQueue(p[3]);

        // Trace: the first sale moves p[1] to the top and the reserve fills the freed slot, so the
        // queue stays full; the second sale empties the two-kit shelf with p[2] on top; the third
        // sells nothing and p[2] stays on top.
        pharmacy.SellDrug();
        Assert.Same(p[1], pharmacy.GetTopOfQueue());
        Assert.True(pharmacy.PharmacyQueueFullCheck());
        pharmacy.SellDrug();
        Assert.Same(p[2], pharmacy.GetTopOfQueue());
        Assert.True(pharmacy.EmptyShelf);
        pharmacy.SellDrug();
        Assert.Same(p[2], pharmacy.GetTopOfQueue());
        // She walks up to the first slot.
        RunUntil(() => Vector3.Distance(p[2].transform.position, GameScene.PharmacyZoneAt + new Vector3(0, 0, 3)) < 1.5f, 12f);
    }

    [Fact]
    public void TheHiredMedNurseRefillsTheEmptyShelfWithKitsFromTheDrugZoneAndLeavesTheWardsBeds()
    {
        BuyPharmacyAndGoToDrugZone();
        RunUntil(() => Shelf.drugReadyList.Count == 1, GameScene.MedKitTime + 0.1f);
        Walk(1, 0, 1.2f);
        RunUntil(() => Shelf.DrugLeft.Value == 1, 1f);
        Walk(-1, 0, 4.8f);
        Walk(0, -1, 4.2f);
        Bed bed = Find<Bed>("BedA");
        RunUntil(() => bed.IsWaiting, 15f);
        Walk(1, 0, 6f);
        Walk(0, 1, 4.2f);
        RunUntil(() => Find<UnlockZone>("MedNurseUnlockZone").IsZoneUnlocked, 15f);
        int haptics = AndroidDevice.HapticFeedback.Count;
        // Another patient is queued and the one shelved kit is sold, so the med nurse finds an
        // empty shelf.
        PharmacyManager.Instance.AddToPharmacyQueue(UnityEngine.Object.FindObjectsOfType<PatientControl>().First(p => p != bed.CurrentPatient));
        PharmacyManager.Instance.SellDrug();
        // The med nurse must hold four kits within 20 s.
        RunUntil(() => Nurse.MedNurse && Nurse.MedNurse.StackList.Count == 4, 20f);
        // Four kits taken, each a light haptic; the player then switches haptics off and the drops are felt no more.
        int felt = AndroidDevice.HapticFeedback.Count;
        Assert.InRange(AndroidDevice.HapticFeedback.Skip(haptics).Count(h => h == 3), 4, 8);
        SettingsManager.Instance.ToggleHaptic();
        // She shelves all four: databaseCurMedAmount goes from 19 to 15, BedA has no assigned
        // nurse, and with haptics off no new entries are recorded.
        RunUntil(() => Shelf.DrugLeft.Value == 4, 20f);
        Assert.Equal(15, Shelf.databaseCurMedAmount.Value);
        Assert.Null(bed.AssignedNurse);
        Assert.Equal(felt, AndroidDevice.HapticFeedback.Count);
    }

    [Fact]
    public void ThePharmacyUpgradeZoneRaisesTheLevelWhichIsSavedAndSetsTheShelfCapacityAndTheZoneShown()
    {
        BuyPharmacyAndGoToDrugZone();
        PharmacyUpgradeCheck upgrade = Find<PharmacyUpgradeCheck>("PharmacyRoom");
        // DrugUpgrade reads 4 before the upgrade and 8 at level 2; at level 3 the shelf Capacity
        // is 12.
        Assert.Equal(4, PharmacyManager.Instance.DrugUpgrade);
        Walk(-1, 0, 1.2f);
        Walk(0, -1, 3f);
        // Standing in the upgrade zone raises Level to 2 within 15 s; the level is saved under
        // PharmaLevel and PharmacyLevel2 and the upgrade camera are shown.
        RunUntil(() => upgrade.Level == 2, 15f);
        Assert.Equal(2, PlayerPrefs.GetInt("PharmaLevel"));
        Assert.Equal(8, PharmacyManager.Instance.DrugUpgrade);
        Assert.True(GameObject.Find("PharmacyLevel2").activeSelf && GameObject.Find("PharmacyUpgradeCam").activeSelf);
        // SetLevel(3) saves 3 and hides the level 2 object.
        upgrade.SetLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("PharmaLevel"));
        Assert.Equal(12, Shelf.Capacity);
        Assert.False(Find<Transform>("PharmacyLevel2").gameObject.activeSelf);
    }

    [Fact]
    public void TheTrashZoneThrowsAwayTheKitsInHand()
    {
        BuyPharmacyAndGoToDrugZone();
        RunUntil(() => Shelf.drugReadyList.Count == 2, 2 * GameScene.MedKitTime + 0.1f);
        // 1.2 s up from the drug zone reaches the trash zone; both carried kits are gone within
        // one kit time and none has been shelved.
        Walk(0, 1, 1.2f);
        RunUntil(() => Shelf.drugReadyList.Count == 0, GameScene.MedKitTime + 0.1f);
        Assert.Equal(0, Shelf.DrugLeft.Value);
    }
}
