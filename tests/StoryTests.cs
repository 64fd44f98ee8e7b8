/*
 * These tests run the main scene's story, dialogs, quest rules and NPC behaviour through the
 * player's own moves. StoryTest loads the scene and gives them shared moves. Go places the player
 * on the ground plane and runs frames. Talk walks up to an NPC, right-clicks it and clicks each
 * button after checking it is drawn. Results are read from the player's quest log, the drawn GUI
 * texts and the log that engine output is collected into, so each assertion depends on the order
 * of the moves before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main scene with the moves a player makes in the story: walking up to someone and talking.</summary>
public abstract class StoryTest : SceneTest
{
    protected StoryTest()
    {
        LoadMain();
        // The scene runs 0.2 s of frames before any test moves the player.
        Host.Wait(0.2f);
    }

    /// <summary>
    /// The y of the target is always 0, and the 0.2 s wait lets whatever the new position sets off
    /// happen before the next assertion.
    /// </summary>
    protected static void Go(float x, float z)
    {
        Host.Move("Player", new Vector3(x, 0, z));
        Host.Wait(0.2f);
    }

    /// <summary>Walks up to the NPC, right-clicks it and clicks the buttons in turn.</summary>
    protected static void Talk(string npc, params string[] buttons)
    {
        Vector3 at = Find(npc).transform.position;
        // The player stands 3 units short of the NPC along z: an NPC at (10, 0, 50) puts the
        // player at (10, 0, 47), where the NPC must show for Pick to succeed.
        Go(at.x, at.z - 3);
        Pick(npc);
        foreach (string button in buttons)
        {
            // A button that isn't drawn fails the test at this step instead of clicking nothing.
            Assert.Contains("[" + button + "]", GUI.Drawn);
            Host.Click(button);
        }
    }

    protected static bool Completed(int quest) { return Player.QuestLog.IsQuestCompleted(quest); }

    /// <summary>
    /// The damage is credited to the player, which kill quests count on.
    /// </summary>
    protected static void Kill(string unit) { Get<Unit>(unit).TakeDamage(Player, 1000); }

    /// <summary>
    /// First throws when the player holds no quest with that id, so a missing quest fails the test
    /// here.
    /// </summary>
    protected static Quest Active(int quest) { return Player.QuestLog.GetQuests().First(q => q.Id == quest); }
}

/// <summary>Quests and the story (job 11), driven through the example's main scene.</summary>
public class StoryTests : StoryTest
{
    [Fact]
    public void StoryRunsFromTheFirstVillageToTheFence()
    {
        // Reaching z = 55 completes quest 4, and its completion text is drawn.
        Go(0, 55);
        Assert.True(Completed(4));
        Assert.Contains("První vesnice! completed!", GUI.Drawn);

        // Accepting the elder's request gives quest 5, and walking on to z = 120 sets off the lake
        // path that logs the two wolves.
        Talk("Elder", "Neviděl jsem ji, ale pomůžu vám hledat.");
        Assert.True(Player.QuestLog.HasQuest(5));
        Go(0, 120);
        Assert.True(Logged("2 wolves running to player"));
        // At z = 148.6 quest 5 completes and the carry button appears; 0.6 s lets the pick-up
        // finish before the carried transform is checked.
        Go(0, 148.6f);
        Assert.True(Completed(5));
        Host.Click("Vzít s sebou.");
        Host.Wait(0.6f);
        Assert.Equal(Find("Adiana").transform, Player.carrying);

        // Back at z = 59, Adiana is set down within 55 to 65 on z, which completes quest 6.
        Go(0, 59);
        Assert.InRange(At("Adiana").z, 55, 65);
        Assert.True(Completed(6));
        Talk("Elder", "Ano, pomůžu vám.");
        // Find returns null once Adiana is gone, and a null Unity object tests as false.
        Assert.False(Find("Adiana"));
        Assert.Equal("OffWeapLoc", Find("Wrench").transform.parent.name);
        // Each wolf is killed, the player stands 5 units south of its body and right-clicks the
        // dropped scraps; four pick-ups complete quest 7.
        for (int i = 1; i <= 4; i++)
        {
            Kill("Wolf" + i);
            Vector3 wolf = Find("Wolf" + i).transform.position;
            Go(wolf.x, wolf.z - 5);
            Host.Point("Scraps(Clone)");
            Host.Press(KeyCode.Mouse1);
        }
        Assert.True(Completed(7));
        // Handing in the parts leaves FindItemByName giving -1 for the scraps and all eight
        // locators empty.
        Assert.Equal(-1, Player.GetPlayerInventory().FindItemByName(Names.ItemIds.SCRAPS));
        for (int i = 0; i < 8; i++) Assert.Equal(0, Player.GetPlayerInventory().GetLocator(i).childCount);

        Talk("Elder", "Porozhlédnu se tam.");
        Go(-25, 80);
        Assert.True(Completed(8));
        // Three replies in a row end with the player holding 5000 money.
        Talk("Elder", "Nemyslím, že bych se měl bát. Mám poctivé nerezové pláty.", "Co se děje?", "Já tam zajdu, mně nic nehrozí.");
        Assert.Equal(5000, Player.money);
        Go(0, 250);
        Assert.True(Completed(9));
        // Bringing Neill back to z = 59 completes quest 11.
        Talk("Neill", "Ano, mohl byste jít se mnou? Ve vesnici blízko umírá jedna robotka, potřebujeme vaši pomoc.", "Mockrát vám děkuji, určitě ji zachráníme.");
        Go(0, 59);
        Assert.True(Completed(11));
        Talk("Elder", "Ano, stačí překopírovat její systém do nového těla.", "Sbohem.");
        Assert.True(Player.QuestLog.HasQuest(12));
        Assert.NotNull(Find("Flames"));

        Talk("Fireman", "...");
        Assert.True(Player.QuestLog.HasQuest(13));
        Assert.Contains(GUI.Drawn, text => text == "Rychle, hněte sebou!");
        // The first press on the red button shows the one-minute water message.
        Pick("RedButton");
        Assert.Contains("Spuštěno hašení vody. Voda dojde za 1 minutu!", GUI.Drawn);
        Pick("RedButton");
        // At (80, 200) the tap is right-clicked, and after 7 s quest 13 is complete and no fire
        // particle system emits.
        Go(80, 200);
        Pick("Kohoutek");
        Host.Wait(7);
        Assert.True(Completed(13));
        Assert.All(Find("fire").GetComponentsInChildren<ParticleSystem>(), p => Assert.False(p.enableEmission));
        // A later press and wait must not complete quest 13 a second time, so its completion line
        // is logged once.
        Pick("RedButton");
        Host.Wait(7);
        Assert.Single(log, line => line == "Quest completed: 13");

        Talk("Technician");
        // Talking to the technician enables the tube; right-clicking it completes quest 10 and
        // stops the sparks.
        Assert.True(Get<Interactive>("Tube").enabled);
        Host.Point("Tube");
        Host.Press(KeyCode.Mouse1);
        Assert.True(Completed(10));
        Assert.False(Get<ParticleSystem>("Sparks").enableEmission);

        Go(0, 520);
        Assert.True(Player.QuestLog.HasQuest(14));
        Talk("Helper", "Chci vás požádat o pomoc. Potřebuju se dostat k té budově za plotem.");
        // The helper's behaviour is switched on by the reply, and within 3 s it has walked past z
        // = 258.
        Assert.True(Get<NpcController>("Helper").behave);
        Host.Wait(3);
        Assert.True(Find("Helper").transform.position.z > 258);
    }
}

/// <summary>Dialogs (job 10): NPCs open their dialogs, the buttons act, and walking away closes them.</summary>
public class DialogTests : StoryTest
{
    /// <summary>
    /// A prefix match lets long dialog texts be checked by their opening words.
    /// </summary>
    private static bool Shows(string start) { return GUI.Drawn.Any(text => text.StartsWith(start)); }

    /// <summary>
    /// Engine output lands in log, so an exception written there shows as a line starting with
    /// "Exception".
    /// </summary>
    private bool NoException { get { return !log.Any(line => line.StartsWith("Exception")); } }

    [Fact]
    public void DialogsOpenActAndCloseAtTheirOwnRange()
    {
        GUIStyle label = Get<GameGui>("Player").skin.label;
        // The label alignment is captured before the dialog and compared after it, so a dialog
        // that changes it must restore it.
        TextAnchor alignment = label.alignment;
        Talk("Greeter", "Zatim.");
        Assert.False(Shows("Ahoj vitej"));
        Assert.Equal(alignment, label.alignment);
        Talk("Scout", "Ano.");
        Assert.True(Player.QuestLog.HasQuest((int)Names.QIds.KILL_SKRIN_QUEST));
        // Once the kill quest is held, talking to the scout again must not show its request.
        Talk("Scout");
        Assert.False(Shows("Je potreba znicit"));
        Go(-6, 59.5f);
        foreach (string npc in new[] { "Traveller", "Storyteller" })
        {
            Host.Point(npc);
            Host.Press(KeyCode.Mouse1);
        }
        // At (-8, 20) the storyteller's text still shows; at (-8, -10) it has closed, so each
        // dialog closes at its own range.
        Go(-8, 20);
        Assert.True(Shows("Před sto lety"));
        Go(-8, -10);
        Assert.False(Shows("Před sto lety"));
    }

    [Fact]
    public void ElderFirstAsksAboutAdianaAndARefusalStillGivesTheQuest()
    {
        Talk("Elder", "Proč jste ji nehledali dříve?.", "Ne. Není to moje záležitost.");
        Assert.True(Shows("Máte pravdu. Neměl jsem vás do toho zatahovat."));
        Assert.True(Player.QuestLog.HasQuest(5));
        // After the refusal, the leave button is the only bracketed text drawn.
        Assert.Equal(new[] { "[(odejit)]" }, GUI.Drawn.Where(text => text.StartsWith("[")));
    }

    [Fact]
    public void PartsDialogWaitsForThePartsAndEndsWithTheRun()
    {
        // With quest 5 alone, the elder must not show the parts text yet; quest 7 is then added
        // and completed directly.
        Player.QuestLog.AddQuest(5);
        Talk("Elder");
        Assert.False(Shows("Skvělé. Také jsme něco sehnali."));
        Player.QuestLog.AddQuest(7);
        Player.QuestLog.QuestCompleted(Active(7));
        Talk("Elder", "Porozhlédnu se tam.");
        Talk("Elder", "Už jdu.");
        Go(-25, 80);
        Talk("Elder", "Nemyslím, že bych se měl bát. Mám poctivé nerezové pláty.", "Co se děje?", "Já tam zajdu, mně nic nehrozí.", "Tak já běžím.");
        Assert.True(Player.QuestLog.HasQuest(9));
        Talk("Elder");
        // After quest 9 is given, talking again must not show the later text, and no step may log
        // an exception.
        Assert.False(Shows("Naštěstí žije."));
        Assert.True(NoException);
    }

    [Fact]
    public void MotherTakesThePendantOnlyWhileItIsHeld()
    {
        Go(5, 140);
        Pick("Pendant");
        Talk("Mother");
        Pick("Pendant");                  // dropped while she asks for it
        // Clicking after the drop must not throw, pay or leave the button drawn.
        Host.Click("Dám ti ho.");
        Assert.True(NoException);
        Assert.Equal(0, Player.money);
        Assert.DoesNotContain("[Dám ti ho.]", GUI.Drawn);
        Pick("Pendant");
        // With the pendant held again, the same reply pays 1000 and takes the pendant from the
        // inventory.
        Talk("Mother", "Dám ti ho.");
        Assert.Equal(1000, Player.money);
        Assert.False(Player.GetPlayerInventory().HasItemByName(Names.ItemIds.PENDANT));
    }

    [Fact]
    public void DyingEngineerDiesWhenLeft()
    {
        Player.QuestLog.AddQuest(11);
        Player.QuestLog.QuestCompleted(Active(11));
        Talk("Engineer", "Alespoň jste mi pomohl zachránit jednu osobu.", "(šeptem) Sejdeme se v křemíkovém nebi.");
        // The dialog ends in a kill event where the engineer is both killer and victim.
        Assert.True(Logged("Event fired: OnKill {Engineer (NPC), Engineer (NPC)}"));
    }
}

/// <summary>The quest rules the story rests on.</summary>
public class QuestRuleTests : StoryTest
{
    [Fact]
    public void KillQuestCountsOnlyThePlayersKillsOfItsNpc()
    {
        Player.QuestLog.AddQuest(1);
        Kill("Wolf1");
        // Neither a wolf kill nor damage that Wolf2 deals to Skrin counts; only the player's kill
        // of Skrin2 raises the count to 1 of 2.
        Get<Unit>("Skrin").TakeDamage(Get<Unit>("Wolf2"), 100);
        Assert.Equal("Big bad box killed: 0/2", Active(1).GetText());
        Kill("Skrin2");
        Assert.Equal("Big bad box killed: 1/2", Active(1).GetText());
    }

    [Fact]
    public void PickUpQuestCountsAnItemOnce()
    {
        Player.QuestLog.AddQuest(7);
        Kill("Wolf1");
        Vector3 wolf = Find("Wolf1").transform.position;
        Go(wolf.x, wolf.z - 5);
        // Three right-clicks at the same scraps raise the count once, to 1 of 4.
        for (int i = 0; i < 3; i++) Pick("Scraps(Clone)");
        Assert.Equal("Součástek sehnáno: 1/4", Active(7).GetText());
    }

    [Fact]
    public void TimedQuestsFailWhenTimeRunsOutButNotOnceDone()
    {
        Player.QuestLog.AddQuest(9);
        Player.QuestLog.AddQuest(11);
        ((Quest_9)Active(9)).timeLimit = 2;
        ((Quest_11)Active(11)).timeLimit = 2;
        // The 2 s limits run out during the 3 s wait; quest 9 fails at z = 59, while quest 11,
        // which that spot completes in the story, doesn't.
        Go(0, 59);
        Host.Wait(3);
        Assert.True(Player.QuestLog.IsQuestFailed(9));
        Assert.Contains("Přiveď pomoc failed!", GUI.Drawn);
        Assert.False(Player.QuestLog.IsQuestFailed(11));
        Player.QuestLog.AddQuest(9);
        ((Quest_9)Active(9)).timeLimit = 2;
        // A new quest 9 completed at z = 250 within its limit doesn't fail later, so one failure
        // line stays in the log.
        Go(0, 250);
        Host.Wait(3);
        Assert.True(Completed(9));
        Assert.Single(log, line => line == "Quest failed: 9");
    }

    [Fact]
    public void GashouseBlowsUpWhenTheGasStaysOpen()
    {
        Player.QuestLog.AddQuest(13);
        Go(80, 200);
        Host.Point("RedButton");
        Host.Press(KeyCode.Mouse1);
        // Left running for 31 s, the gas fails quest 13, sets every gashouse rigidbody moving and
        // disables the fire dialog.
        Host.Wait(31);
        Assert.True(Player.QuestLog.IsQuestFailed(13));
        Assert.All(Find("Plynarna").GetComponentsInChildren<Rigidbody>(), body => Assert.NotEqual(Vector3.zero, body.velocity));
        Assert.False(Get<EventDialogDisplayer>("plynarnaOnFire").enabled);
    }

    [Fact]
    public void QuestGiverGivesItsQuestsOnce()
    {
        Talk("Tester");
        Talk("Tester");
        // Ids below 4 hide the story quests, so two talks must leave quests 2 and 3 once each.
        Assert.Equal(new[] { 2, 3 }, Player.QuestLog.GetQuests().Select(q => q.Id).Where(id => id < 4));
    }

    [Fact]
    public void LootIsMadeForRealIdsOnly()
    {
        Item scraps = ItemLoader.GetItem((int)Names.ItemIds.SCRAPS);
        Assert.Equal(Names.ItemIds.SCRAPS, scraps.nameId);
        Assert.NotNull(scraps.GetComponent<InteractiveItem>());
        Assert.NotNull(scraps.GetComponent<Collider>());
        // The pendant and id 0 give no item, and at least one of 20 random draws is an item.
        Assert.Null(ItemLoader.GetItem((int)Names.ItemIds.PENDANT));
        Assert.Null(ItemLoader.GetItem(0));
        Assert.Contains(Enumerable.Range(0, 20).Select(i => ItemLoader.GetRandomItem()), item => item != null);
    }
}

/// <summary>NPC behaviour (job 12): the trees drive wolves, the chicken and the guard.</summary>
public class NpcBehaviourTests : StoryTest
{
    [Fact]
    public void WolvesHuntBiteWithCooldownAndGiveUpFarFromHome()
    {
        Assert.Contains(log, line => line.StartsWith("└── EnemyNpcTree"));
        Vector3 home = Find("Wolf1").transform.position;
        Go(home.x - 8, home.z);
        Host.Wait(4);
        Assert.True(Logged("Enemy spotted!"));
        // Health between 85 and 95 after 4 s close to the wolf bounds how many bites landed in
        // that time.
        Assert.InRange(Player.Health, 85, 95);
        Assert.True((Get<Unit>("Wolf1").transform.position - Player.transform.position).magnitude < 3);
        Go(home.x - 80, home.z);
        Host.Wait(15);
        Assert.True(Logged("evading"));
        // After 15 s at 80 units away, the wolf logs evading and ends within 20 units of its home.
        Assert.True((Find("Wolf1").transform.position - home).magnitude < 20);
    }

    [Fact]
    public void AttackingWolfFacesItsTarget()
    {
        Vector3 wolf = Find("Wolf4").transform.position;
        Host.Move("Player", wolf + new Vector3(1.5f, 0, 0));
        Assert.True(Get<NPC>("Wolf4").Attack(Player));
        // A forward x above 0.99 means the wolf faces within about 8 degrees of +x, where the
        // player stands.
        Assert.True(Find("Wolf4").transform.forward.x > 0.99f);
    }

    [Fact]
    public void ChickenWandersGuardPatrolsAndTheLakePathSendsTheWolves()
    {
        Vector3 chicken = Find("Chicken").transform.position;
        Host.Wait(16);
        Assert.NotEqual(chicken, Find("Chicken").transform.position);
        // Substring(13) keeps what follows the prefix, and the first indices 0, 1, 2, 1 show the
        // patrol turning back along its path.
        string[] waypoints = log.Where(line => line.StartsWith("Path index")).Select(line => line.Substring(13)).ToArray();
        Assert.Equal(new[] { "0", "1", "2", "1" }, waypoints.Take(4));
        Go(0, 120);
        Host.Wait(8);
        Assert.True((Find("LakeWolf1").transform.position - Player.transform.position).magnitude < 5);
        // Walking to z = 120 brings a lake wolf within 5 units but logs the wolves' run only once.
        Assert.Single(log, line => line == "2 wolves running to player");
    }
}
