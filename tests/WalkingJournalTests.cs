/*
 * Drives the main scene through a scripted input host and checks walking, function keys, the free
 * camera, the dynamo, the journal, the quest log and the inventory against expected numbers. Each
 * test first calls LoadMain, then alternates Host input calls (Hold, Press, Wait, Point, Run,
 * Move) with assertions on positions, renderer flags, logged lines and drawn GUI text. Within a
 * test, later checks rest on the positions, energy and quest state that earlier steps left, so the
 * steps cannot be reordered freely.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2-5 of JOBS.md: walking, free camera, dynamo charging, journal.</summary>
public class WalkingJournalTests : SceneTest
{
    /// <summary>
    /// Reads only the enabled flag of the named object's Renderer, so it tells whether the object
    /// draws, not whether its GameObject is active.
    /// </summary>
    private static bool Shown(string name) { return Get<Renderer>(name).enabled; }

    [Fact]
    public void WalkingRunsTurnsAndJumps()
    {
        LoadMain();
        Host.Hold(1, KeyCode.W);
        // Starting at the origin, one second of W must reach z 8; xUnit rounds both values to one
        // decimal place before comparing.
        Assert.Equal(8, At("Player").z, 1);
        Assert.InRange(Player.Energy, 89, 92);
        Host.Hold(1, KeyCode.LeftShift, KeyCode.W);
        // Positions accumulate, so this second of Shift+W must add 20 units to the earlier 8,
        // which makes running about 2.5 times walking speed.
        Assert.Equal(28, At("Player").z, 0);

        // hold Mouse1 while the Mouse X axis moves: 3 degrees a frame for 10 frames
        Host.Run("hold Mouse1+Mouse X=1 0.2");
        Assert.Equal(30, Find("Player").transform.eulerAngles.y, 0);

        Host.Press(KeyCode.Space);
        Host.Wait(0.1f);
        Assert.True(At("Player").y > 1);
        Host.Wait(1);
        // One more second must bring the player back to exactly y 0.
        Assert.Equal(0, At("Player").y);
        Assert.True(Get<CharacterController>("Player").isGrounded);
        Host.Press(KeyCode.Space); // landed, so it jumps again
        Host.Wait(0.1f);
        Assert.True(At("Player").y > 1);
    }

    [Fact]
    public void FunctionKeysHideBodyToggleCursorTeleportShootAndQuit()
    {
        LoadMain();
        Host.Press(KeyCode.F1);
        Assert.False(Get<SkinnedMeshRenderer>("Rusty_proper").enabled);
        // The cursor state is saved first so the test holds whichever state the scene starts in,
        // and two F2 presses must restore it.
        bool cursor = UnityEngine.Screen.showCursor;
        Host.Press(KeyCode.F2);
        Assert.Equal(!cursor, UnityEngine.Screen.showCursor);
        Host.Press(KeyCode.F2);
        Assert.Equal(cursor, UnityEngine.Screen.showCursor);
        // Each of F3, F4 and F5 must put the player exactly on its spot object's position.
        foreach (var (key, spot) in new[] { (KeyCode.F3, "Spot1"), (KeyCode.F4, "Spot2"), (KeyCode.F5, "Spot3") })
        {
            Host.Press(key);
            Assert.Equal(At(spot), At("Player"));
        }
        // The old screenshot is deleted first, so the length check can only pass on a file written
        // by this F12 press.
        string shot = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "Data", "1_sc.jpg");
        if (File.Exists(shot)) File.Delete(shot);
        Host.Press(KeyCode.F12);
        Assert.True(new FileInfo(shot).Length > 0);
        Host.Press(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void F6FliesTheFreeCameraAndBack()
    {
        LoadMain();
        // The flyer's start is saved because it must end 10 units further along z.
        Vector3 flyer = At("DebugFlyer");
        Host.Press(KeyCode.F6);
        Host.Hold(0.2f, KeyCode.W);
        Host.Wait(0.5f);
        // In free mode the player stays at the origin with its CharacterController off, so W moves
        // only the free object.
        Assert.Equal(Vector3.zero, At("Player"));
        Assert.False(Get<CharacterController>("Player").enabled);
        Assert.Equal(45, At("FreeObject").z, 1);   // speed 5 a step for 10 steps
        // The camera must follow 4 to 5.5 units from the free object and more than 4 units behind
        // it on z.
        Assert.InRange(Vector3.Distance(At("Main Camera"), At("FreeObject")), 4, 5.5f);
        Assert.True(At("Main Camera").z < At("FreeObject").z - 4, "camera not behind the free object");
        Assert.Equal(flyer.z + 10, At("DebugFlyer").z, 1);

        Host.Press(KeyCode.F6);
        Host.Hold(1, KeyCode.S);
        Host.Wait(0.5f);
        Assert.True(Get<CharacterController>("Player").enabled);
        // After F6 again, control is back on the player: one second of S gives z -8, mirroring the
        // walking speed, while the free object stays at 45.
        Assert.Equal(-8, At("Player").z, 1);
        Assert.Equal(45, At("FreeObject").z, 1);
        Assert.InRange(Vector3.Distance(At("Main Camera"), At("Player")), 4, 5.5f);
    }

    [Fact]
    public void DynamoChargesFromETapsAndBlocksWalking()
    {
        LoadMain();
        // Energy and health are set below full so charging has room and the results do not depend
        // on values set at load.
        Player.Energy = 50;
        Player.Health = 25;
        Host.Press(KeyCode.F);
        Assert.True(Logged("dynamo started"));
        Assert.True(Shown("DynamoWheel"));
        Host.Hold(0.5f, KeyCode.W);
        Assert.Equal(Vector3.zero, At("Player"));

        float energy = Player.Energy;
        Host.Press(KeyCode.E);
        Host.Wait(0.16f);
        Host.Press(KeyCode.E); // 0.2 s after the first tap: speed 2, 20*2*0.2 = 8
        Assert.Equal(energy + 8, Player.Energy, 2);
        // The energy hand's yaw is 120 degrees times the energy fraction, so 50 energy would give
        // 60 degrees.
        Assert.Equal(120 * Player.Energy / 100, Find("EnergyHand").transform.eulerAngles.y, 1);
        Assert.Equal(30, Find("OilHand").transform.eulerAngles.y, 1);

        Host.Press(KeyCode.F);
        Assert.True(Logged("dynamo stopped"));
        Assert.False(Shown("DynamoWheel"));
        Host.Hold(0.5f, KeyCode.W);
        // Once the dynamo is stopped, half a second of W moves 4 units again, matching 8 per
        // second.
        Assert.Equal(4, At("Player").z, 1);

        // a new session's first tap only starts the count
        Host.Press(KeyCode.F);
        energy = Player.Energy;
        Host.Press(KeyCode.E);
        // Energy must not change, because a single tap has no earlier tap to measure a gap from.
        Assert.Equal(energy, Player.Energy);
    }

    [Fact]
    public void DynamoCrankSpeedFollowsTheGapAndEnergyDecidesStartAndStop()
    {
        LoadMain();
        Player.Energy = 4.9f; // under 5%: starts by itself
        // A short wait is enough for the low energy to start the dynamo without any key press.
        Host.Wait(0.1f);
        Assert.True(Logged("dynamo started"));
        Host.Press(KeyCode.F); // refused while energy is low
        Assert.False(Logged("dynamo stopped"));

        Host.Press(KeyCode.E);
        // gaps 0.3, 0.2, 0.12, 0.04 s give speeds 1, 2, 3, 4
        foreach (var (wait, speed) in new[] { (0.26f, 1), (0.16f, 2), (0.08f, 3), (0f, 4) })
        {
            // Each wait is 0.04 s shorter than the gap, so a press itself takes about 0.04 s; the
            // speed is read from the DynamoRotation animation state.
            Host.Wait(wait);
            Host.Press(KeyCode.E);
            Assert.Equal(speed, Get<Animation>("Dynamo")["DynamoRotation"].speed);
        }

        Player.Energy = 99.9f;
        Host.Wait(0.1f);
        Host.Press(KeyCode.E); // fills up and stops
        // Energy stops at exactly 100 instead of overshooting by this tap's charge, and the
        // dynamo's inUse flag clears.
        Assert.Equal(100, Player.Energy);
        Assert.False(Get<DynamoPower>("Dynamo").inUse);
        Assert.True(Logged("dynamo stopped"));
    }

    [Fact]
    public void JournalPagesQuestsAndCloses()
    {
        LoadMain();
        Player.QuestLog.AddQuest(2);
        Player.QuestLog.AddQuest(3);
        Host.Press(KeyCode.J);
        // With quests added, J opens the journal on its first page, where Previous is hidden and
        // Next is shown.
        Assert.Contains("První vesnice!", GUI.Drawn);
        Assert.Contains("Doraž do vesnice. Leží kousek za ohybem cesty.", GUI.Drawn);
        Assert.True(Shown("JournalNext"));
        Assert.False(Shown("JournalPrevious"));

        Host.Point("JournalNext");
        // Hovering shrinks JournalNext's x scale from 10 to 10/1.01, and pointing elsewhere
        // restores 10.
        Assert.Equal(10 / 1.01f, Find("JournalNext").transform.localScale.x, 3);
        Host.Press(KeyCode.Mouse1);
        Assert.Contains("item-id_1 picked up: 0/1", GUI.Drawn);
        Host.Press(KeyCode.Mouse1);
        Assert.Contains("Scout the house", GUI.Drawn);
        // On the last page the buttons swap: Next is hidden and Previous is shown.
        Assert.False(Shown("JournalNext"));
        Assert.True(Shown("JournalPrevious"));
        Host.Point("JournalPrevious");
        Assert.Equal(10, Find("JournalNext").transform.localScale.x, 3);
        Host.Press(KeyCode.Mouse1);
        Assert.Contains("item-id_1 picked up: 0/1", GUI.Drawn);

        Host.Point("CloseJournal");
        Host.Press(KeyCode.Mouse1);
        // Closing removes the quest text from the drawn GUI and hides the journal, while J toggles
        // it open and shut.
        Assert.DoesNotContain("item-id_1 picked up: 0/1", GUI.Drawn);
        Assert.False(Shown("Journal"));
        Host.Press(KeyCode.J);
        Assert.Contains("Doraž do vesnice. Leží kousek za ohybem cesty.", GUI.Drawn);
        Host.Press(KeyCode.J);
        Assert.DoesNotContain(GUI.Drawn, t => t.StartsWith("Doraž"));

        Host.Point("JournalMenu");
        // Hovering the menu button gives it a scale of 12.5, and each Mouse1 press on it toggles
        // the journal.
        Assert.Equal(12.5f, Find("JournalMenu").transform.localScale.x, 3);
        Host.Press(KeyCode.Mouse1);
        Assert.True(Shown("Journal"));
        Host.Press(KeyCode.Mouse1);
        Assert.False(Shown("Journal"));
    }
}

/// <summary>The rules jobs 5 and 7 rest on: the quest log and the inventory.</summary>
public class QuestLogInventoryTests : SceneTest
{
    [Fact]
    public void QuestLogRefusesTwiceCompletesFailsAndPagesActiveThenCompletedThenFailed()
    {
        LoadMain(); // the player starts inside quest 4's trigger
        QuestLog quests = Player.QuestLog;
        quests.AddQuest(3);
        quests.AddQuest(3);
        quests.AddQuest(99);
        quests.AddQuest(9);
        Assert.Equal(new[] { 4, 3, 9 }, quests.GetQuests().Select(q => q.Id));
        // The second AddQuest(3) is refused with the requirements message, and 99 is refused as
        // unknown, while the list keeps the order 4, 3, 9.
        Assert.True(Logged("Quest {3}: Requirements not met."));
        Assert.True(Logged("Error: Quest {99} probably does not exist."));

        // The last quest, 9, is failed directly, and moving the player to the scout house
        // completes quest 3.
        quests.QuestFailed(quests.GetQuests().Last());
        Host.Move("Player", new Vector3(25, 0, 80)); // the scout house
        Host.Wait(0.1f);
        Assert.True(quests.IsQuestCompleted(3));
        Assert.True(quests.IsQuestFailed(9));
        // Clearing the log means the check below can only match the new refusal: a completed quest
        // cannot be added again.
        log.Clear();
        quests.AddQuest(3);
        Assert.True(Logged("Quest {3}: Requirements not met."));
        Assert.Equal(new[] { 4 }, quests.GetQuests().Select(q => q.Id));

        // The iterator pages the active quest first, then the completed one, then the failed one,
        // and Previous steps back through them.
        QuestLog.QuestIterator pages = quests.GetQuestIterator();
        Assert.False(pages.HasPrevious());
        Assert.Equal(4, pages.Current().Id);
        Assert.Equal(3, pages.Next().Id);
        Assert.Equal(9, pages.Next().Id);
        Assert.False(pages.HasNext());
        Assert.Equal(3, pages.Previous().Id);
        Assert.False(new QuestLog().GetQuestIterator().HasActiveQuests());

        Host.Press(KeyCode.J);
        Host.Point("JournalNext");
        Host.Press(KeyCode.Mouse1);
        // Completed and failed pages show the quest title followed by a status line.
        Assert.Contains("Reach location quest\n(completed)", GUI.Drawn);
        Host.Press(KeyCode.Mouse1);
        Assert.Contains("Přiveď pomoc\n(failed)", GUI.Drawn);
    }

    [Fact]
    public void InventoryFillsTheFirstFreeSlotUpToEightAndRemovesByName()
    {
        LoadMain();
        PlayerInventory bag = Player.GetPlayerInventory();
        Item[] items = Enumerable.Range(0, 8).Select(i => new GameObject("Item" + i).AddComponent<Item>()).ToArray();
        // Two of the eight items share the PENDANT name so that removal by name can be checked
        // twice.
        items[2].nameId = items[5].nameId = Names.ItemIds.PENDANT;
        // AddItem returns the slot it used, which fills slots 0 to 7 in order.
        for (int i = 0; i < 8; i++) Assert.Equal(i, bag.AddItem(items[i]));

        // Removal by name takes the lowest matching slot and returns its index, and it returns -1
        // once no match is left.
        Assert.Equal(2, bag.RemoveItemByName(Names.ItemIds.PENDANT));
        Assert.True(bag.HasItemByName(Names.ItemIds.PENDANT));
        Assert.Equal(5, bag.RemoveItemByName(Names.ItemIds.PENDANT));
        Assert.Equal(-1, bag.RemoveItemByName(Names.ItemIds.PENDANT));
        Assert.False(bag.HasItemByName(Names.ItemIds.PENDANT));
    }
}
