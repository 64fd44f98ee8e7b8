/*
 * Drives the loaded main scene through the hazards, the follow camera and the ambient scripts,
 * then checks positions, enabled flags, audio clips and drawn GUI text. WorldTest holds two shared
 * spots and two lookups for the three test classes. Each test starts with LoadMain, places objects
 * with Host.Move and lets scene time pass with Host.Wait, Host.Hold or Until before it asserts.
 * The order of moves and waits is part of what each test checks, because an assertion after a wait
 * only holds once the scripts have run for that span.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13–15: hazards and death, the third-person camera, the ambient scripts.</summary>
public abstract class WorldTest : SceneTest
{
    /// <summary>
    /// Mine is the spot that sets off the mine. NearFence is the spot where the rockets start.
    /// </summary>
    protected static readonly Vector3 Mine = new Vector3(-100, 0, 60), NearFence = new Vector3(0, 0, 560);

    /// <summary>
    /// Counts objects by exact name, so the clones spawned by the mine can be counted after several
    /// triggers.
    /// </summary>
    protected static int Count(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    /// <summary>
    /// Returns null rather than throwing when the named source has no clip yet.
    /// </summary>
    protected static string Clip(string name) { AudioClip clip = Get<AudioSource>(name).clip; return clip == null ? null : clip.name; }
}

public class HazardTests : WorldTest
{
    [Fact]
    public void MineExplodesThenThrowsARagdollAndKillsThePlayer()
    {
        LoadMain();
        Player player = Player;
        Host.Move("Player", Mine);
        Host.Wait(0.1f);
        // The explosion appears within 0.1 s, one unit above the mine spot. The ragdoll and the
        // death come only later.
        Assert.Equal(new Vector3(-100, 1, 60), At("Explosion(Clone)"));
        Assert.Null(Find("Ragdoll(Clone)"));
        Assert.False(player.IsDead());
        Host.Wait(0.7f);
        // After another 0.7 s the ragdoll has been thrown, which shows as a velocity of more than
        // 1, and the player's body object is hidden.
        Assert.True(Get<Rigidbody>("Ragdoll(Clone)").velocity.magnitude > 1);
        Assert.True(player.IsDead());
        Assert.False(player.transform.Find("Rusty_proper").gameObject.activeInHierarchy);
    }

    [Fact]
    public void RocketsNearTheFenceClimbDiveAndKillThePlayer()
    {
        LoadMain();
        Player player = Player;
        Host.Move("Player", NearFence);
        // A rocket must appear within 5.1 s of reaching the fence.
        Assert.True(Until(() => Find("Rocket(Clone)") != null, 5.1f));
        Transform rocket = Find("Rocket(Clone)").transform;
        float top = 0;
        // Tracks the highest point of the rocket until the explosion exists. The climb must peak
        // between 100 and 110.
        Assert.True(Until(() => { top = Math.Max(top, rocket.position.y); return Find("Explosion(Clone)") != null; }, 10));
        Assert.InRange(top, 100, 110);
        Assert.True(Vector3.Distance(rocket.position, player.transform.position) < 5);
        Assert.True(player.IsDead());
        Assert.NotNull(Find("Ragdoll(Clone)"));
        Assert.False(player.transform.Find("Rusty_proper").gameObject.activeInHierarchy);
    }

    [Fact]
    public void DeathByAWolfBlursTheCameraAndStopsTheController()
    {
        LoadMain();
        Player player = Player;
        Host.Move("Player", new Vector3(70, 0, 82));
        // Standing at this spot, the player is killed by a wolf within 60 s of scene time.
        Assert.True(Until(player.IsDead, 60));
        Assert.True(Get<Blur>("Main Camera").enabled);
        Assert.False(Get<PlayerController>("Player").enabled);
        Vector3 before = At("Player");
        // Holding W for a second must not move a dead player, because the controller is disabled.
        Host.Hold(1, KeyCode.W);
        Assert.Equal(before, At("Player"));
    }

    [Fact]
    public void MineGoesOffOnceAndOnlyForALivingPlayer()
    {
        LoadMain();
        // A unit that is not the player on the mine, and then a dead player on it, must both leave
        // no explosion and no ragdoll.
        Host.Move("Skrin2", Mine);
        Host.Wait(1);
        Player.Die();
        Host.Move("Player", Mine);
        Host.Wait(1);
        Assert.Equal(0, Count("Explosion(Clone)") + Count("Ragdoll(Clone)"));

        LoadMain();
        Host.Move("Player", Mine);
        Host.Wait(0.1f);
        // Stepping off the mine and back onto it must not arm it again: the counts stay at one of
        // each.
        Host.Move("Player", Vector3.zero);
        Host.Wait(0.1f);
        Host.Move("Player", Mine);
        Host.Wait(1);
        Assert.Equal(1, Count("Explosion(Clone)"));
        Assert.Equal(1, Count("Ragdoll(Clone)"));
    }

    [Fact]
    public void RocketsFlyOnlyNearTheFenceAndKillOnlyWithinFiveMetres()
    {
        LoadMain();
        Player player = Player;
        // Six seconds away from the fence, longer than the 5.1 s allowed at 551, pass without any
        // rocket.
        Host.Wait(6);
        Assert.Null(Find("Rocket(Clone)"));
        Host.Move("Player", NearFence);
        Assert.True(Until(() => Find("Rocket(Clone)") != null, 5.1f));
        Transform rocket = Find("Rocket(Clone)").transform;
        Assert.True(Until(() => rocket.position.y > 100, 3));
        Assert.True(Until(() => rocket.position.y < 90, 3));
        // diving, its nose (up axis) points at the player
        Assert.True(Vector3.Dot(rocket.rotation * Vector3.up, (player.transform.position - rocket.position).normalized) > 0.99f);
        Assert.True(Until(() => rocket.position.y < 40, 3));
        // Moving the player 20 m aside during the dive leaves them well outside the 5 m kill
        // radius. The rocket still lands within 5 m of NearFence.
        Host.Move("Player", NearFence + new Vector3(20, 0, 0));
        Assert.True(Until(() => Find("Explosion(Clone)") != null, 3));
        Assert.True(Vector3.Distance(rocket.position, NearFence) < 5);
        Assert.False(player.IsDead());
        Assert.Null(Find("Ragdoll(Clone)"));
    }
}

public class CameraTests : WorldTest
{
    /// <summary>
    /// Straight-line distance from the camera to the player, height included.
    /// </summary>
    private static float Distance { get { return Vector3.Distance(At("Main Camera"), At("Player")); } }

    private static void AssertBehind()
    {
        // The height difference is dropped so that only the horizontal direction is compared with
        // the player's forward.
        Vector3 offset = At("Main Camera") - At("Player");
        offset.y = 0;
        // Below -0.99 means the camera sits within about 8° of directly behind the player.
        Assert.True(Vector3.Dot(offset.normalized, Find("Player").transform.forward) < -0.99f, "camera not behind: " + offset);
    }

    [Fact]
    public void CameraFollowsBehindThePlayerAndTheScrollWheelZooms()
    {
        LoadMain();
        Host.Wait(0.5f);
        // After half a second of settling, the camera rests about 5 m from the player.
        Assert.InRange(Distance, 4.5f, 5.5f);
        AssertBehind();
        Host.Hold(1, KeyCode.W);
        Host.Wait(0.5f);
        Assert.True(At("Player").z > 6);
        AssertBehind();
        // Holding the right button while the mouse moves sideways turns the player itself past
        // 45°. The camera must stay behind the player.
        Host.Run("hold Mouse1+Mouse X=1 0.5");
        Host.Wait(0.5f);
        Assert.True(Find("Player").transform.eulerAngles.y > 45);
        AssertBehind();

        float before = Distance;
        // A positive scroll for 0.5 s must bring the camera in by more than half a metre. A
        // negative scroll of -2 for 1 s must push it out by more than a metre.
        Host.Axis("Mouse ScrollWheel", 1, 0.5f);
        float zoomedIn = Distance;
        Assert.True(zoomedIn < before - 0.5f, before + " -> " + zoomedIn);
        Host.Axis("Mouse ScrollWheel", -2, 1);
        Assert.True(Distance > zoomedIn + 1, zoomedIn + " -> " + Distance);

        // a left drag turns the view; a right hold later than half a second after it brings it back to 0, not past
        ThirdPersonCameraController camera = Get<ThirdPersonCameraController>("Main Camera");
        Host.Run("hold Mouse0+Mouse X=1 0.2");
        // After a 0.2 s left drag, yaw is -10 within one decimal place.
        Assert.Equal(-10, camera.axes.yaw, 1);
        Host.Wait(0.6f);
        Host.Hold(0.1f, KeyCode.Mouse1);
        // The reset lands exactly on 0, so the check compares for equality.
        Assert.Equal(0, camera.axes.yaw);
    }

    [Fact]
    public void CameraPullsInFrontOfAWallButNotOfATrigger()
    {
        LoadMain();
        GameObject mist = new GameObject("Mist");
        // With scale (10, 10, 0.2) the BoxCollider spans z -2.6 to -2.4 and x -5 to 5. That lies
        // between the player and the resting camera, which sits about 5 m back.
        mist.transform.position = new Vector3(0, 1, -2.5f);
        mist.transform.localScale = new Vector3(10, 10, 0.2f);
        mist.AddComponent<BoxCollider>().isTrigger = true;
        Host.Wait(0.5f);
        // Only the trigger is in the way, so the camera keeps its full distance, past z -4.5.
        Assert.True(At("Main Camera").z < -4.5f);

        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 1, -3.5f);
        wall.transform.localScale = new Vector3(10, 10, 0.2f);
        wall.AddComponent<BoxCollider>();
        Host.Wait(0.5f);
        // The wall's box spans z -3.6 to -3.4, so the camera must stop on the player's side of its
        // near face, at -3.4 or closer.
        Assert.InRange(At("Main Camera").z, -3.4f, -1);
    }
}

public class AmbientTests : WorldTest
{
    [Fact]
    public void ButterflyFluttersInItsBandTheWellSoundsAndTheMeterKeepsItsEdge()
    {
        LoadMain();
        AudioSource well = Get<AudioSource>("Well");
        Assert.True(well.isPlaying);
        Assert.Equal("well", well.clip.name);
        // The well's sound has stopped after 1.1 s. The loop below waits up to 11 s for it to
        // start again.
        Host.Wait(1.1f);
        Assert.False(well.isPlaying);
        Transform butterfly = Find("Butterfly").transform;
        Vector3 start = butterfly.position;
        float low = 100, high = -100, away = 0;
        Assert.True(Until(() =>
        {
            low = Math.Min(low, butterfly.position.y);
            high = Math.Max(high, butterfly.position.y);
            away = Math.Max(away, Vector3.Distance(start, butterfly.position));
            return well.isPlaying;
        }, 11));
        Assert.True(away > 3);
        // The butterfly must stay between y -0.1 and 11.1 while wandering more than 3 m from its
        // start.
        Assert.True(low > -0.1f && high < 11.1f, low + ".." + high);

        Host.Move("EnergyMeter", new Vector3(5, -2095, 200));
        Host.Wait(0.02f);
        // Within 0.02 s the meter's x is pulled back to -130, to three decimal places.
        Assert.Equal(-130, At("EnergyMeter").x, 3);
    }

    [Fact]
    public void ButterflyIsForcedBackIntoItsBandAndDodgesOnCollision()
    {
        LoadMain();
        Transform butterfly = Find("Butterfly").transform;
        // From y 25, the butterfly must come down below 19 within 5 s. From y -20, it must rise
        // above -12 within 6 s.
        Host.Move("Butterfly", new Vector3(3, 25, 5));
        Host.Wait(5);
        Assert.True(butterfly.position.y < 19, "above the band: " + butterfly.position);
        Host.Move("Butterfly", new Vector3(3, -20, 5));
        Host.Wait(6);
        Assert.True(butterfly.position.y > -12, "below the band: " + butterfly.position);

        Host.Move("Butterfly", new Vector3(0, 1, 0));
        Host.Wait(0.02f);
        float yaw = butterfly.eulerAngles.y;
        Host.Wait(0.1f);
        // Gives the smallest angle between the two yaws, from 0 to 180. For example, 355 to 7.5
        // gives (7.5 - 355 + 540) % 360 - 180 = 12.5. The +540 keeps the left side of % positive.
        float turned = Math.Abs((butterfly.eulerAngles.y - yaw + 540) % 360 - 180);
        Assert.Equal(12.5f, turned, 2);
    }

    [Fact]
    public void EachGameEventPlaysItsCueOnTheEventsSource()
    {
        LoadMain();
        AudioSource source = Get<AudioSource>("Events");
        // Checks the current clip and that it is playing, then waits 1.1 s before the next event
        // is triggered.
        Action<string> heard = clip => { Assert.Equal(clip, source.clip.name); Assert.True(source.isPlaying); Host.Wait(1.1f); };
        heard("questAccept");
        // Each step below makes one game event: a quest completed at this spot, a dialog opened
        // and closed, an item picked up, and a kill.
        Host.Move("Player", new Vector3(0, 0, 60));
        Host.Wait(0.1f);
        heard("questComplete");
        Action<float, float, string> rightClickFrom = (x, z, name) =>
        {
            Host.Move("Player", new Vector3(x, 0, z));
            Host.Wait(0.1f);
            Host.Point(name);
            Host.Press(KeyCode.Mouse1);
        };
        rightClickFrom(-12, 59, "Greeter");
        heard("dialogOpen");
        Host.Move("Player", new Vector3(-12, 0, 40));
        Host.Wait(0.1f);
        heard("dialogClose");
        rightClickFrom(5, 142, "Pendant");
        heard("itemPickup");
        rightClickFrom(-10, 47, "Skrin");
        heard("kill");
    }

    [Fact]
    public void WolfPlaysAttackStruckIdleAndDeathSoundsWithoutCuttingOne()
    {
        LoadMain();
        NPC wolf = Get<NPC>("Wolf1");
        AudioSource source = Get<AudioSource>("Wolf1");
        Host.Move("Player", new Vector3(70, 0, 84));
        // Standing next to the wolf, the player draws an attack, which plays bite.
        Assert.True(Until(() => Clip("Wolf1") == "bite" && source.isPlaying, 10));
        wolf.TakeDamage(Player, 10);
        // Damage taken while bite is still playing leaves bite in place. The yelp at 719 comes
        // only once the source has gone silent.
        Assert.Equal("bite", Clip("Wolf1"));
        Host.Move("Player", Vector3.zero);
        Assert.True(Until(() => !source.isPlaying, 2));
        wolf.TakeDamage(Player, 10);
        Assert.Equal("yelp", Clip("Wolf1"));
        Host.Wait(40);
        Assert.Equal("growl", Clip("Wolf1"));
        Assert.True(Until(() => !source.isPlaying, 2));
        // A blow of 100 kills the wolf, so TakeDamage returns true, and the death sound replaces
        // the idle one.
        Assert.True(wolf.TakeDamage(Player, 100));
        Assert.Equal("howl", Clip("Wolf1"));
    }

    [Fact]
    public void FireShoutsShowNearTheGashouseOnlyAfterQuest11()
    {
        const string shout = "Rychle, hněte sebou!";
        LoadMain();
        Host.Move("Player", new Vector3(80, 0, 205));
        Host.Wait(0.1f);
        // The shout text is not drawn near the gashouse before quest 11. At 739 it is still not
        // drawn at the quest spot, even once the quest is complete.
        Assert.DoesNotContain(shout, GUI.Drawn);
        Player.QuestLog.AddQuest(11);
        Host.Move("Player", new Vector3(0, 0, 60));
        Host.Wait(0.1f);
        Assert.True(Player.QuestLog.IsQuestCompleted(11));
        Assert.DoesNotContain(shout, GUI.Drawn);
        Host.Move("Player", new Vector3(80, 0, 205));
        Host.Wait(0.1f);
        Assert.Contains(shout, GUI.Drawn);
        // At z 131 the player is too far from the gashouse, so the shout disappears again.
        Host.Move("Player", new Vector3(80, 0, 131));
        Host.Wait(0.1f);
        Assert.DoesNotContain(shout, GUI.Drawn);
    }

    [Fact]
    public void UnitsFartherThan450FromThePlayerAreDisabledAndWakeWhenCloser()
    {
        LoadMain();
        // The two spots are 2 m apart on x and put the Tester on either side of the 450 limit.
        // Wolf1 and the player stay enabled throughout.
        Host.Move("Player", new Vector3(457, 0, 8));
        Host.Wait(0.1f);
        Assert.False(Get<NPC>("Tester").enabled);
        Assert.False(Get<NpcController>("Tester").enabled);
        Assert.True(Get<NPC>("Wolf1").enabled);
        Assert.True(Player.enabled);
        Host.Move("Player", new Vector3(455, 0, 8));
        Host.Wait(0.1f);
        Assert.True(Get<NPC>("Tester").enabled);
        Assert.True(Get<NpcController>("Tester").enabled);
    }
}
