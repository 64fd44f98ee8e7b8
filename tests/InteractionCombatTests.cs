/*
 * Checks pointing, picking and interacting, the inventory, the changeable body parts, the weapon
 * slots and combat in the loaded main scene. Each test places the player with PlayerAt or
 * ToVillage so the camera has settled, then acts through Host input or Pick. It then reads stats,
 * parent names, shaders, health and the event log. Damage values build on each other: the sword
 * gives 30 and the spare arms add 5, the axe gives 40, the wrench 25, and 10 is the damage with no
 * weapon in hand.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6–9: picking and interacting, items and inventory, changeable parts, combat.</summary>
public class InteractionCombatTests : SceneTest
{
    /// <summary>
    /// Short for the transform of the named object.
    /// </summary>
    private static Transform T(string name) { return Find(name).transform; }

    /// <summary>
    /// Returns null for an object at the scene root, so drop checks can assert Null.
    /// </summary>
    private static string ParentName(string name) { return T(name).parent == null ? null : T(name).parent.name; }

    /// <summary>
    /// Reads the renderer's material, not its sharedMaterial, to see the outline shader that
    /// pointing sets on it.
    /// </summary>
    private static Shader ShaderOf(string name) { return Get<Renderer>(name).material.shader; }

    /// <summary>
    /// The outline shader, looked up by name each time it is read.
    /// </summary>
    private static Shader Outline { get { return Resources.Load<Shader>("SilhouetteDiffused"); } }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares positions within 0.01 m rather than exactly, and names both vectors when the
        // check fails.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
    }

    private static void Clicks(int count)
    {
        // Each press is one left click, so a count of 3 is a full combo chain.
        for (int i = 0; i < count; i++) Host.Press(KeyCode.Mouse0);
    }

    /// <summary>Frames until the stance is back to ready (its reset comes every weapon-speed seconds).</summary>
    private static void UntilReady() { Until(() => Player.combatSystem.GetState() == 1, 4); }

    /// <summary>Puts the player there and lets the camera catch up.</summary>
    private static void PlayerAt(float x, float z)
    {
        Host.Move("Player", new Vector3(x, 0, z));
        Host.Wait(1);
    }

    /// <summary>Puts the player between the Elder and the Mother (both within 2.5 m); the Traveller is beyond.</summary>
    private static void ToVillage() { PlayerAt(2, 60.5f); }

    /// <summary>
    /// A point 2 m ahead of the player and 0.5 up. For a player at the origin facing +z it is (0,
    /// 0.5, 2).
    /// </summary>
    private static Vector3 DropSpot(Player p) { return p.transform.position + p.transform.forward * 2 + new Vector3(0, 0.5f, 0); }

    [Fact]
    public void PointingOutlinesAnInteractiveAndRightClickInteractsWithIt()
    {
        LoadMain();
        PlayerAt(0, -6);
        List<string> used = new List<string>();
        EventDispatcher.OnInteraction += (unit, it) => used.Add(unit.name + " " + it.name);
        // Saved before pointing so that the shader's return to plain can be checked at 816.
        Shader plain = Get<Renderer>("SpareArms").sharedMaterial.shader;
        Assert.True(Host.Point("SpareArms"));
        Assert.Same(Outline, ShaderOf("SpareArms"));
        Assert.True(Host.Point("Axe"));
        Assert.Same(plain, ShaderOf("SpareArms"));
        Assert.Same(Outline, ShaderOf("Axe"));
        // Pointing alone never interacts. Only the right click at 819 fires the event.
        Assert.Empty(used);
        Host.Press(KeyCode.Mouse1);
        Assert.Equal(new[] { "Player Axe" }, used);
        // the outlined renderers of an object with children hold its own once
        Assert.Single(Find("Journal").transform.GetComponentsSelfAndChildren<Renderer>(), r => r.gameObject == Find("Journal"));
    }

    [Fact]
    public void PickingTakesTheNearestEnabledInteractiveAndSeesThroughTriggers()
    {
        LoadMain();
        PlayerAt(0, -6);
        Vector3 eye = T("Main Camera").position, arms = T("SpareArms").position;
        Host.Move("SpareLegs", eye + (arms - eye) * 1.5f);   // right behind the arms on the same ray
        Pick("SpareArms");
        Assert.Same(Outline, ShaderOf("SpareArms"));
        Assert.NotSame(Outline, ShaderOf("SpareLegs"));
        // Health 110 with speed still 0 shows the arms were taken and not the legs behind them.
        // The legs would add speed 1 and 5 more health, as at 905 and 906.
        Assert.Equal(110, Player.MaxHealth);
        Assert.Equal(0, Player.MovementSpeed);
        // the sword the player carries has its interactive off
        Pick("Sword");
        Assert.NotSame(Outline, ShaderOf("Sword"));
        // The sword stays in the main weapon slot.
        Assert.Equal("MainWeapLoc", ParentName("Sword"));
        // the lake path's trigger lies between the camera and the pendant
        PlayerAt(5, 110);
        // The pendant is picked even though the trigger lies in the way.
        Pick("Pendant");
        Assert.Equal("LocItem1", ParentName("Pendant"));
    }

    [Fact]
    public void PendantGoesToTheFirstSlotAndIsDroppedInFrontOfThePlayer()
    {
        LoadMain();
        PlayerAt(5, 140);
        Transform pendant = T("Pendant");
        Pick("Pendant");
        Assert.Equal("LocItem1", ParentName("Pendant"));
        // In the inventory the pendant sits at the first slot's position, scaled up to 20.
        Near(T("LocItem1").position, pendant.position);
        Near(new Vector3(20, 20, 20), pendant.localScale);
        Assert.True(Logged("Event fired: OnItemPickedUp {Player (Player), Pendant (Item)}"));
        Assert.True(Player.GetPlayerInventory().HasItemByName(Names.ItemIds.PENDANT));
        // A second pick takes the pendant out of the inventory. It lands on the ground 2 m ahead
        // at (5, 0, 142), back at scale 0.5.
        Pick("Pendant");
        Assert.Null(ParentName("Pendant"));
        Near(new Vector3(5, 0, 142), pendant.position);
        Near(new Vector3(0.5f, 0.5f, 0.5f), pendant.localScale);
        Assert.False(Player.GetPlayerInventory().HasItemByName(Names.ItemIds.PENDANT));
    }

    [Fact]
    public void FullInventoryRefusesANinthItemAndAFreedSlotIsTakenAgain()
    {
        LoadMain();
        PlayerInventory inventory = Player.GetPlayerInventory();
        // A null item is refused with -1. The eight scraps then fill slots 0 through 7 in order.
        Assert.Equal(-1, inventory.AddItem(null));
        Item[] items = new Item[8];
        for (int i = 0; i < 8; i++)
            Assert.Equal(i, inventory.AddItem(items[i] = ItemLoader.GetItem((int)Names.ItemIds.SCRAPS)));
        PlayerAt(5, 140);
        Pick("Pendant");
        // With every slot full, the pick only logs the warning: no pickup event, and the pendant
        // keeps its place and scale.
        Assert.True(Logged("Warning: insufficent inventory capacity"));
        Assert.DoesNotContain(log, line => line.Contains("OnItemPickedUp"));
        Assert.Null(ParentName("Pendant"));
        Near(new Vector3(5, 0.5f, 145), T("Pendant").position);
        Near(new Vector3(0.5f, 0.5f, 0.5f), T("Pendant").localScale);
        Assert.Equal(2, inventory.RemoveItem(items[2]));
        // Freeing index 2 lets the next right click store the pendant there. The slot objects are
        // numbered from 1, so index 2 is LocItem3.
        Host.Press(KeyCode.Mouse1);
        Assert.Equal("LocItem3", ParentName("Pendant"));
        // another unit can't take it out of the player's inventory
        Get<Interactive>("Pendant").Interact(Get<NPC>("Skrin2"));
        Assert.True(Logged("Instigator is not a player."));
        Assert.Equal("LocItem3", ParentName("Pendant"));
    }

    [Fact]
    public void SparePartsSwapIntoThePlayerAndTheAxeBecomesTheOffHandWeapon()
    {
        LoadMain();
        PlayerAt(0, -6);
        Player p = Player;
        Mesh spareArms = Get<SkinnedMeshRenderer>("SpareArms").sharedMesh, arms = Get<SkinnedMeshRenderer>("Arms").sharedMesh;
        Mesh spareBattery = Get<MeshFilter>("SpareBattery").mesh;
        Pick("SpareArms");
        Assert.Equal(110, p.MaxHealth);
        Assert.Equal(35, p.Damage);
        // Picking a spare swaps the meshes: the player gets the spare's mesh and the spare keeps
        // the old one.
        Assert.Same(spareArms, Get<SkinnedMeshRenderer>("Arms").sharedMesh);
        Assert.Same(arms, Get<SkinnedMeshRenderer>("SpareArms").sharedMesh);
        Pick("SpareLegs");
        Assert.Equal(115, p.MaxHealth);
        Assert.Equal(1, p.MovementSpeed);
        float energy = p.Energy;
        Pick("SpareBattery");
        // The battery adds 100 energy. The 0.2 slack allows for energy used while the pick runs.
        Assert.InRange(p.Energy, energy + 99.8f, energy + 100);
        Assert.Same(spareBattery, Get<MeshFilter>("Battery").mesh);
        Pick("Axe");
        // The axe goes to the empty off hand, and its shadow to the second weapon slot. Damage
        // still comes from the sword.
        Assert.Equal("OffWeapLoc", ParentName("Axe"));
        Assert.Equal("LocWeapon2", ParentName("AxeShadow"));
        Assert.Equal(35, p.Damage);
        Host.Press(KeyCode.Q);
        // Q brings the axe into the main hand: 40 for the axe plus 5 from the spare arms.
        Assert.Equal(45, p.Damage);
        // The axe's shadow is now at scale 1.2 and the sword's at 1.
        Assert.Equal(1.2f, T("AxeShadow").localScale.x, 3);
        Assert.Equal(1f, T("SwordShadow").localScale.x, 3);
        Host.Press(KeyCode.R);
        Assert.Null(ParentName("Axe"));
        // R drops the main weapon at the DropSpot. Its shadow returns under Shadows, and its
        // interactive is on again so it can be picked.
        Near(DropSpot(p), T("Axe").position);
        Assert.Equal("Shadows", ParentName("AxeShadow"));
        Assert.True(Get<Interactive>("Axe").enabled);
    }

    [Fact]
    public void ASwappedOutPartKeepsTheOldStatsSoTakingItBackRestoresThePlayer()
    {
        LoadMain();
        PlayerAt(0, -6);
        Player p = Player;
        Pick("SpareArms");                // the spare now holds the old arms: taking it back undoes the swap
        Pick("SpareArms");
        Pick("SpareLegs");
        Pick("SpareLegs");
        // After each spare is picked twice, the stats are back at the start: 100, 30 and 0.
        Assert.Equal(100, p.MaxHealth);
        Assert.Equal(30, p.Damage);
        Assert.Equal(0, p.MovementSpeed);
        float energy = p.Energy;
        Pick("SpareBattery");
        Pick("SpareBattery");
        Assert.InRange(p.Energy, energy - 0.2f, energy);
    }

    [Fact]
    public void ANewWeaponFillsTheOffHandFirstThenReplacesAndDropsTheMainOne()
    {
        LoadMain();
        Player p = Player;
        Weapon sword = Get<Weapon>("Sword"), axe = Get<Weapon>("Axe"), wrench = Get<Weapon>("Wrench");
        // A null weapon, or the sword the player already holds, changes nothing and returns null.
        // The axe then fills the off hand.
        Assert.Null(p.ChangeMainWeapon(null));
        Assert.Null(p.ChangeMainWeapon(sword));
        Assert.Null(p.ChangeMainWeapon(axe));
        Assert.Same(sword, p.mainWeapon);
        Assert.Equal("OffWeapLoc", ParentName("Axe"));
        Assert.Equal(30, p.Damage);
        // With both hands full, a new weapon replaces the main one and returns it. The sword lands
        // at the DropSpot.
        Assert.Same(sword, p.ChangeMainWeapon(wrench));
        Assert.Same(wrench, p.mainWeapon);
        Assert.Equal(25, p.Damage);
        Assert.Equal("MainWeapLoc", ParentName("Wrench"));
        Assert.Equal("LocWeapon1", ParentName("WrenchShadow"));
        Assert.Null(ParentName("Sword"));
        Near(DropSpot(p), T("Sword").position);
        Assert.Equal("Shadows", ParentName("SwordShadow"));
        Assert.True(Get<Interactive>("Sword").enabled);
        // R drops the main weapon with its damage, Q brings the off-hand one in
        Host.Press(KeyCode.R);
        Assert.Equal(10, p.Damage);
        Host.Press(KeyCode.Q);
        Assert.Same(axe, p.mainWeapon);
        Assert.Equal(40, p.Damage);
        // with both hands empty a new weapon takes the main place
        Host.Press(KeyCode.R);
        Assert.Null(p.ChangeMainWeapon(sword));
        Assert.Same(sword, p.mainWeapon);
        Assert.Equal(30, p.Damage);
        Assert.Equal("MainWeapLoc", ParentName("Sword"));
    }

    [Fact]
    public void HReadiesTheSwordAndItsHitsKillUnitsInReach()
    {
        LoadMain();
        ToVillage();
        NPC elder = Get<NPC>("Elder"), mother = Get<NPC>("Mother"), traveller = Get<NPC>("Traveller");
        Host.Press(KeyCode.H);
        Assert.True(Logged("Relaxed to ready"));
        Host.Wait(0.6f);
        Assert.Equal("Hand", ParentName("Sword"));
        // A hold longer than 1.5 s gives no attack at all.
        Host.Hold(2, KeyCode.Mouse0);     // held over 1.5 s: no attack
        Assert.Equal(100, elder.Health);
        UntilReady();
        Host.Hold(1, KeyCode.Mouse0);
        Assert.Equal(55, elder.Health);   // 1.5 × 30, once per unit
        Assert.Equal(55, mother.Health);
        Assert.Equal(100, traveller.Health);
        UntilReady();
        float health = elder.Health;
        // Two clicks after the charged hit do no damage. The third click's 60 takes both 55s below
        // zero.
        Clicks(2);
        Assert.Equal(health, elder.Health);
        Clicks(1);
        Assert.Single(log, line => line == "Event fired: OnKill {Player (Player), Elder (NPC)}");
        Assert.Single(log, line => line == "Event fired: OnKill {Player (Player), Mother (NPC)}");
        // The dead unit's BoxCollider is gone. Further damage returns false and logs no second
        // kill.
        Assert.Null(Find("Elder").GetComponent<BoxCollider>());
        Assert.False(elder.TakeDamage(Player, 50));
        Assert.Single(log, line => line.Contains("OnKill {Player (Player), Elder"));
        UntilReady();
        Host.Press(KeyCode.H);
        // A second H puts the stance back to 0, and the sword returns to its main slot after 0.6
        // s.
        Assert.Equal(0, Player.combatSystem.GetState());
        Host.Wait(0.6f);
        Assert.Equal("MainWeapLoc", ParentName("Sword"));
    }

    [Fact]
    public void WeakComboHitsFromTheFirstClickOnlyWhatIsAheadAndAddsFifteenAStep()
    {
        LoadMain();
        PlayerAt(0, 64.5f);               // the Elder 2.5 m to the south, facing north at the player
        NPC elder = Get<NPC>("Elder");
        // Clicks before H readies the sword do nothing.
        Clicks(3);
        Assert.Equal(100, elder.Health);
        Host.Press(KeyCode.H);
        T("Player").rotation = Quaternion.Euler(0, 90, 0);
        Clicks(2);
        Assert.Equal(100, elder.Health);  // the Elder is to the side
        Clicks(1);
        Assert.Equal(40, elder.Health);   // the third reaches every unit: (3-1)*15+30
        Clicks(1);
        Assert.Equal(40, elder.Health);   // the chain ends after three
        UntilReady();
        T("Player").rotation = Quaternion.Euler(0, 180, 0);
        Clicks(1);
        Assert.Equal(10, elder.Health);   // straight ahead: 30 from the first click
        Clicks(1);
        Assert.Equal(-35, elder.Health);  // (2-1)*15+30
    }
}
