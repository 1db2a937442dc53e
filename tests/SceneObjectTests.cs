/*
 * Runs single scene components on the engine host alone, without the GameTest world. xUnit builds
 * a new class instance for every test, so the constructor resets the host before each one. Each
 * test builds just the objects its component reads, drives it with direct calls or host frames,
 * and checks names, active flags, rotations, sorting order or animator parameters.
 */
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The scene components that need only the engine, run as the engine would.</summary>
public class SceneObjectTests
{
    public SceneObjectTests()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void SceneMissionObjectsSortsAndShowsById()
    {
        GameObject root = new GameObject("objects");
        for (int i = 0; i < 3; i++)
        {
            new GameObject("obj").transform.SetParent(root.transform);
        }
        SceneMissionObjects mission = root.AddComponent<SceneMissionObjects>();
        // Sorting renames the root and its children by index and hides every child.
        mission.SortGameObjects();
        Assert.Equal("SceneMissionObjects", root.name);
        Assert.Equal(new[] { "missionObj_0", "missionObj_1", "missionObj_2" }, mission.missionObjects.ConvertAll(g => g.name));
        Assert.All(mission.missionObjects, g => Assert.False(g.activeSelf));

        // The underscore-separated indices show objects 0 and 2 and leave 1 hidden.
        mission.SetMissionObjectVisiable("0_2");
        Assert.Equal(new[] { true, false, true }, mission.missionObjects.ConvertAll(g => g.activeSelf));

        // Sorting again hides everything. The empty string and the out-of-range index 5 leave all
        // objects hidden and don't throw.
        mission.SortGameObjects();
        mission.SetMissionObjectVisiable("");
        mission.SetMissionObjectVisiable("5");
        Assert.All(mission.missionObjects, g => Assert.False(g.activeSelf));

        // Instantiate remaps references inside the cloned hierarchy, so the copy's list points at
        // its own children, as NotSame confirms.
        SceneMissionObjects played = Object.Instantiate(root).GetComponent<SceneMissionObjects>();
        played.SetMissionObjectVisiable("1");
        Assert.Equal(new[] { false, true, false }, played.missionObjects.ConvertAll(g => g.activeSelf));
        Assert.Equal("missionObj_1", played.missionObjects[1].name);
        Assert.NotSame(mission.missionObjects[1], played.missionObjects[1]);
    }

    [Fact]
    public void SpinnerTurnsOneSegmentPerTenthOfASecond()
    {
        SpinnerRotate spinner = new GameObject("spinner").AddComponent<SpinnerRotate>();
        EngineHost.Frame();
        Assert.True(spinner.transform.localRotation == Quaternion.AngleAxis(30, Vector3.back));
        EngineHost.Frame();
        Assert.True(spinner.transform.localRotation == Quaternion.AngleAxis(30, Vector3.back));
        // The step follows real elapsed time rather than host frames: two quick frames give one
        // 30-degree step, and only after a real 120 ms sleep does the next frame add the second.
        Thread.Sleep(120);
        EngineHost.Frame();
        Assert.True(spinner.transform.localRotation == Quaternion.AngleAxis(60, Vector3.back));
    }

    [Fact]
    public void ParticalDepthSetsOrderOnActiveChildRenderersWhenEnabled()
    {
        GameObject root = new GameObject("fx");
        // The order is set while the root is inactive, so it is applied when the root is enabled;
        // the inactive child keeps the default of 0.
        root.SetActive(false);
        GameObject shown = new GameObject("shown", typeof(Renderer));
        GameObject hidden = new GameObject("hidden", typeof(Renderer));
        shown.transform.SetParent(root.transform);
        hidden.transform.SetParent(root.transform);
        hidden.SetActive(false);
        root.AddComponent<ParticalDepth>().order = 7;
        root.SetActive(true);
        Assert.Equal(7, shown.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(0, hidden.GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void TestRoleDrivesThePlayersAnimator()
    {
        GameObject player = new GameObject("player");
        Animator animator = new GameObject("model").AddComponent<Animator>();
        animator.transform.SetParent(player.transform);
        GameObject go = new GameObject("role");
        // The object stays inactive until player is assigned, so the component finds the Animator
        // on the player's child when it wakes.
        go.SetActive(false);
        TestRole role = go.AddComponent<TestRole>();
        role.player = player;
        go.SetActive(true);

        role.ChangeGun(3);
        role.SetMove(true);
        role.SetShoot(true);
        Assert.Equal(3, animator.GetInteger("WeaponType"));
        Assert.True(animator.GetBool("ChangeGun"));
        Assert.True(animator.GetBool("isMoving"));
        Assert.True(animator.GetBool("isShooting"));
        role.SetMove(false);
        Assert.False(animator.GetBool("isMoving"));
    }

    [Fact]
    public void TestTurnsTheBoneAboutThePlayersRightEachLateUpdate()
    {
        test turner = new GameObject("turner").AddComponent<test>();
        turner.rotateIndex = 10;
        // A frame with no player or bone assigned must pass without error.
        EngineHost.Frame();

        Transform player = new GameObject("player").transform;
        player.localRotation = Quaternion.AngleAxis(90, Vector3.up);
        Transform bone = new GameObject("bone").transform;
        bone.localPosition = new Vector3(1, 2, 3);
        turner.player = player;
        turner.bone = bone;
        EngineHost.Frame();
        // Each LateUpdate adds rotateIndex degrees, negated about the player's right axis, so two
        // frames give -10 and then -20.
        Assert.True(bone.rotation == Quaternion.AngleAxis(-10, player.right));
        EngineHost.Frame();
        Assert.True(bone.rotation == Quaternion.AngleAxis(-20, player.right));
    }
}
