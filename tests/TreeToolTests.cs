using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static BehaviorNode.Status;

namespace TreeTool;

/// <summary>Job 17: the behaviour-tree library, in the scene and its rules.</summary>
public class TreeLibraryTests : SceneTest
{
    /// <summary>A leaf that returns the planned statuses in turn (the last one from then on) and counts its runs.</summary>
    class Script : LeafBehavior
    {
        readonly BehaviorNode.Status[] plan;
        public int runs;
        public Script(params BehaviorNode.Status[] plan) { this.plan = plan; }
        public override BehaviorNode.Status Run() { return plan[System.Math.Min(runs++, plan.Length - 1)]; }
    }

    /// <summary>The owner of a fresh blackboard, as a tree's root holds one.</summary>
    class Board : LeafBehavior
    {
        public Board() { variables = new Variables(); }
        public override BehaviorNode.Status Run() { return Success; }
    }

    /// <summary>Lets an NPC's controller run a tree the test built.</summary>
    class Driver : TreeWrapper
    {
        public BehaviorNode Root { set { root = value; } }
    }

    static void Drive(string unit, BehaviorNode tree)
    {
        NpcController controller = Get<NpcController>(unit);
        Driver driver = controller.gameObject.AddComponent<Driver>();
        driver.Root = tree;
        controller.behavior = driver;
        controller.behave = true;
    }

    internal static float Flat(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, 0, a.z - b.z).magnitude; }

    [Fact]
    public void TreesWalkUnitsToTheirPointsAndPrint()
    {
        LoadMain();
        Vector3 point1 = new Vector3(6, 0, 14), point2 = new Vector3(12, 0, 14);
        new GameObject("Point1").transform.position = point1;
        new GameObject("Point2").transform.position = point2;
        NPC tester = Get<NPC>("Tester"), skrin = Get<NPC>("Skrin2");
        TestTree test = new TestTree(tester);
        test.PrintTree();
        Assert.True(Logged("└── TestTree\n    ├── SetParameter\n    ├── MoveBehavior\n    ├── SetParameter\n    └── MoveBehavior\n"));
        Sequence chase = new Sequence();
        chase.SetParent(new Board());
        chase.SetVariable("unit", skrin);
        chase.SetVariable("target", Get<Weapon>("Wrench"));
        chase.AddChild(new SetTransformDestination("target"));
        chase.AddChild(new MoveBehavior());
        Drive("Tester", test);
        Drive("Skrin2", chase);

        bool atPoint1 = false, atPoint2 = false;
        for (int frame = 0; frame < 600 && !atPoint2; frame++)
        {
            Host.Wait(0.02f);
            atPoint1 |= Flat(tester.transform.position, point1) < 0.3f;
            atPoint2 = atPoint1 && Flat(tester.transform.position, point2) < 0.3f;
        }
        Assert.True(atPoint1, "Tester never reached Point1");
        Assert.True(atPoint2, "Tester never went on to Point2");
        Assert.True(Flat(skrin.transform.position, Find("Wrench").transform.position) < 0.3f, "Skrin2 at " + skrin.transform.position);
    }

    [Fact]
    public void MoveBehaviorTurnsAwayFromAnUnreachableDestinationAtItsFirstCheck()
    {
        LoadMain();
        Host.Wait(0.1f);
        MoveBehavior move = new MoveBehavior();
        move.SetParent(new Board());
        move.SetVariable("unit", Get<NPC>("Tester"));
        move.SetVariable("debug", true);
        move.SetVariable("destination", new Vector3(5000, 0, 0)); // off the navmesh
        for (int i = 0; i < 6; i++) move.Run();
        Assert.True(Logged("Point not reachable!!!"));
    }

    [Fact]
    public void CompositesResumeAtTheRunningChildAndStartOverWhenDone()
    {
        Script a = new Script(Success), b = new Script(Running, Success, Failure, Running), c = new Script(Success);
        Sequence sequence = new Sequence();
        sequence.SetParent(new Board());
        sequence.AddChild(a);
        sequence.AddChild(b);
        sequence.AddChild(c);
        Assert.Equal(Running, sequence.Run());
        Assert.Equal(Success, sequence.Run()); // b again, then c in the same tick
        Assert.Equal((1, 2, 1), (a.runs, b.runs, c.runs));
        Assert.Equal(Failure, sequence.Run()); // from a after the success
        Assert.Equal(Running, sequence.Run()); // from a after the failure
        Assert.Equal((3, 4, 1), (a.runs, b.runs, c.runs));

        a = new Script(Failure);
        b = new Script(Running, Failure, Success, Failure, Running);
        c = new Script(Success, Failure);
        Selector selector = new Selector();
        selector.AddChild(a);
        selector.AddChild(b);
        selector.AddChild(c);
        Assert.Equal(Running, selector.Run());
        Assert.Equal(Success, selector.Run()); // b again fails, c succeeds
        Assert.Equal((1, 2, 1), (a.runs, b.runs, c.runs));
        Assert.Equal(Success, selector.Run()); // from a after the success
        Assert.Equal(Failure, selector.Run()); // every child fails
        Assert.Equal(Running, selector.Run()); // from a after the failure
        Assert.Equal((4, 5, 2), (a.runs, b.runs, c.runs));
    }

    [Fact]
    public void ConditionalTakesItsBranchesThroughAnInverter()
    {
        Script condition = new Script(Failure, Success, Running, Success), yes = new Script(Failure), no = new Script(Running);
        Inverter not = new Inverter();
        not.SetChild(condition);
        ConditionalBehavior branch = new ConditionalBehavior();
        branch.SetCondition(not);
        branch.SetChildren(yes, no);
        Assert.Equal(Failure, branch.Run()); // inverted to Success: the true branch's status
        Assert.Equal(Running, branch.Run()); // inverted to Failure: the false branch's status
        Assert.Equal(Running, branch.Run()); // Running passes through, no branch runs
        Assert.Equal((1, 1), (yes.runs, no.runs));
        branch.SetChildren(yes, null);
        Assert.Equal(Success, branch.Run()); // a failed condition without a false branch
        Assert.Equal((1, 1), (yes.runs, no.runs));
    }

    [Fact]
    public void NestedTreeSharesOneBlackboardAndPrintsItsShape()
    {
        // Parts wired before the root has a blackboard get it when the root is parented, parts added after from AddChild.
        Sequence root = new Sequence(), writer = new Sequence();
        writer.AddChild(new SetParameter("door", "open"));
        ParamEqualCheck open = new ParamEqualCheck("door", "open");
        Inverter notSet = new Inverter();
        notSet.SetChild(new ParameterSetCheck("door"));
        ConditionalBehavior branch = new ConditionalBehavior();
        branch.SetCondition(open);
        branch.SetChildren(new SetParameter("seen", false), notSet);
        root.AddChild(branch);
        root.AddChild(writer);
        root.SetParent(new Board());
        root.AddChild(new ParameterSetCheck("seen"));

        Assert.Equal(Failure, open.Run());
        Assert.Equal(Failure, root.Run()); // door unset: false branch; the writer sets it; "seen" is missing
        Assert.Equal(Success, open.Run());
        Assert.Equal(Success, root.Run()); // door open: the true branch sets "seen" (false still counts)
        notSet.SetVariable("door", "shut"); // written from deep inside, read by the condition
        Assert.Equal(Failure, open.Run());
        Assert.Equal(Failure, root.Run()); // false branch: the door is set, so the Inverter fails

        root.PrintTree();
        Assert.True(Logged("└── Sequence\n    ├── ConditionalBehavior\n    │   └── SetParameter\n    │   └── Inverter\n"
            + "    │       └── ParameterSetCheck\n    ├── Sequence\n    │   └── SetParameter\n    └── ParameterSetCheck\n"), string.Join("|", log));
    }
}

/// <summary>Job 16: the robot's meshes combined into one, and the terrain's normal maps written.</summary>
public class SkinAndSplatTests : SceneTest
{
    [Fact]
    public void RobotBecomesOneSkinnedMeshAndSplatmapsAreWritten()
    {
        File.Delete("splatmap_0.png");
        File.Delete("splatmap_1.png");
        LoadMain();
        Host.Wait(0.1f);
        byte[] header = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 2, 0, 0, 0, 2 };
        for (int i = 0; i < 2; i++)
            Assert.Equal(header, File.ReadAllBytes("splatmap_" + i + ".png").Take(24));

        GameObject robot = Find("Robot");
        SkinnedMeshRenderer combined = Assert.Single(robot.GetComponentsInChildren<SkinnedMeshRenderer>());
        Assert.Same(robot, combined.gameObject);
        Assert.Equal(8, combined.sharedMesh.vertexCount);
        Assert.Equal(new[] { "Spine", "Neck", "Spine" }, combined.bones.Select(b => b.name));
        Texture2D packed = Assert.IsType<Texture2D>(combined.sharedMaterial.mainTexture);
        Assert.True(packed.width * packed.height >= 8, "packed texture " + packed.width + "x" + packed.height);
        // Each mesh's uvs span a rectangle of its 2x2 texture's size in the packed one; the two don't overlap.
        Vector2[] uv = combined.sharedMesh.uv;
        var boxes = new[] { uv.Take(4), uv.Skip(4) }.Select(own =>
            (min: new Vector2(own.Min(p => p.x), own.Min(p => p.y)), max: new Vector2(own.Max(p => p.x), own.Max(p => p.y)))).ToArray();
        foreach (var (min, max) in boxes)
        {
            Assert.Equal(2f / packed.width, max.x - min.x, 4);
            Assert.Equal(2f / packed.height, max.y - min.y, 4);
        }
        Assert.True(boxes[0].max.x <= boxes[1].min.x || boxes[1].max.x <= boxes[0].min.x
            || boxes[0].max.y <= boxes[1].min.y || boxes[1].max.y <= boxes[0].min.y, "the two textures' uvs overlap");
    }

    [Fact]
    public void ALayerWithoutANormalMapIsSkippedAndAMeshWithoutATextureKeepsItsOwnRect()
    {
        Engine.LoadScene("main");         // the splat maps are written at Awake, the robot is combined at the first frame's Start
        File.Delete("splatmap_1.png");
        Terrain terrain = Get<Terrain>("Terrain");
        terrain.terrainData.splatPrototypes[0].normalMap = null;
        terrain.gameObject.AddComponent<SplatTest>();
        Assert.True(File.Exists("splatmap_1.png"));

        Get<SkinnedMeshRenderer>("RobotHead").sharedMaterial.mainTexture = null;
        Host.Wait(0.1f);
        SkinnedMeshRenderer combined = Assert.Single(Find("Robot").GetComponentsInChildren<SkinnedMeshRenderer>());
        // the body's 2x2 texture and a 1x1 blank for the head, side by side: the head's uvs lie in the last third
        Assert.All(combined.sharedMesh.uv.Take(4), p => Assert.InRange(p.x, 0, 2f / 3 + 1e-4f));
        Assert.All(combined.sharedMesh.uv.Skip(4), p => Assert.InRange(p.x, 2f / 3 - 1e-4f, 1.0001f));
    }
}

/// <summary>Units: damage, a single death and what an NPC leaves behind.</summary>
public class UnitDeathTests : SceneTest
{
    [Fact]
    public void NpcDiesOnceAndLeavesItsInventoryAroundIt()
    {
        LoadMain();
        NPC wolf = Get<NPC>("Wolf1");
        Item[] items = wolf.inventory.GetItems().Where(item => item != null).ToArray();
        Assert.NotEmpty(items);
        Assert.All(items, item => Assert.False(item.gameObject.activeInHierarchy));

        Assert.False(Player.DoDamage(wolf));
        Assert.Equal(50 - Player.Damage, wolf.Health);
        Assert.True(wolf.TakeDamage(Player, wolf.Health)); // exactly 0 kills
        Vector3 at = wolf.transform.position;
        Assert.Equal(0, wolf.Health);
        Assert.Throws<UnitIsDeadException>(() => wolf.Heal(Player, 5));

        int agents = Object.FindObjectsOfType<NavMeshAgent>().Length;
        Host.Wait(0.1f);
        Assert.Null(Find("Wolf1").GetComponent<NPC>());
        Assert.Equal(agents - 1, Object.FindObjectsOfType<NavMeshAgent>().Length); // its walking dummy goes with its controller
        foreach (Item item in items)
        {
            Assert.True(item.gameObject.activeInHierarchy);
            Vector3 p = item.transform.position;
            Assert.Equal(2, TreeLibraryTests.Flat(p, at), 3);
            Assert.Equal(at.y, p.y);
        }
        Host.Wait(20);
        Assert.Null(Find("Wolf1"));      // the body is removed 20 s after the kill
        Assert.All(items, item => Assert.True(item.gameObject.activeInHierarchy));
    }
}
