/*
 * Plays the game end to end on the stubs: each test starts the host, performs and cancels input
 * actions by map/action path, runs frames, and then checks transforms, component flags and log
 * lines. Console output goes into a per-test buffer that Logged searches by regular expression.
 * Input actions, trigger contacts and loaded scenes live in static stub state, so the tests must
 * not run in parallel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Code.Game.Cleaning.Player;
using Code.Game.Gameplay.Player;
using Code.Game.OfficeGame.Location;
using Code.Game.TestingLevel;
using Code.Infrastructure.SceneLoader;
using Code.OfficeGame.Player;
using KinematicCharacterController;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, each started by the host and driven by input as a player would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this buffer starts empty. Because Console is
    /// redirected before Host.Start, it holds all of that test's output.
    /// </summary>
    private readonly StringWriter _log = new();

    public GameTests()
    {
        Console.SetOut(_log);
        Host.Start();
        Engine.Frames(10);
    }

    private static PlayerControlsProvider Controls => Engine.Find<PlayerControlsProvider>();
    private static Transform Player => Controls.transform;
    private static Transform Camera => Engine.Find<UnityEngine.Camera>().transform;
    /// <summary>
    /// Counts regex matches across the whole buffer, so "Entered" also matches "Entered
    /// TestMiniOffice".
    /// </summary>
    private int Logged(string line) => Regex.Matches(_log.ToString(), line).Count;

    /// <summary>
    /// On a disabled map, Perform and Cancel both do nothing, so input sent to an inactive map is
    /// dropped. The two frames after Cancel run before the caller checks anything.
    /// </summary>
    private static void Hold(string action, float x, float y, int frames)
    {
        InputAction.Find(action).Perform(new Vector2(x, y));
        Engine.Frames(frames);
        InputAction.Find(action).Cancel();
        Engine.Frames(2);
    }

    [Fact]
    public void Start_SetsThePlayerAtTheSpawnPointWithTheCameraAtItsEye()
    {
        Assert.Equal(Host.SpawnPoint.ToString(), Player.position.ToString());
        Assert.Equal((Host.SpawnPoint + Vector3.up * 1.6f).ToString(), Camera.position.ToString());
        Assert.True(Controls.enabled);
        // GetSceneByName names only loaded scenes, so this also shows that start loaded
        // SecondTestingSegment with its LocationSegment as the first root object.
        Assert.Equal("TestOffice", SceneManager.GetSceneByName("SecondTestingSegment").GetRootGameObjects()[0].GetComponent<LocationSegment>().locationID.ToString());
    }

    [Fact]
    public void OpenMovement_WalksAlongTheCameraYawAndInteractsWithWhatItFaces()
    {
        InputAction.Find("OpenMovement/Interact").Perform();
        Assert.Equal(1, Logged("Interaction"));

        InputAction.Find("OpenMovement/Movement").Perform(new Vector2(0, 1));
        Engine.Frames(30);
        Assert.Equal(4f, Engine.Find<Animator>().GetFloat("Speed"));
        InputAction.Find("OpenMovement/Movement").Cancel();
        Engine.Frames(2);
        // Precision 1 rounds both sides to one decimal place, so any walk that rounds to 2.0
        // passes.
        Assert.Equal(2f, Player.position.z - Host.SpawnPoint.z, 1);
        Vector3 stood = Player.position;
        Engine.Frames(10);
        Assert.Equal(stood, Player.position);

        Hold("OpenMovement/Watchment", 300, 0, 6);
        Assert.Equal(180f, Camera.rotation.eulerAngles.y, 1);
        InputAction.Find("OpenMovement/Interact").Perform();
        Assert.Equal(1, Logged("Interaction"));
        Hold("OpenMovement/Movement", 0, 1, 30);
        Assert.Equal(stood.z - 2f, Player.position.z, 1);

        // Freeze is set directly, not through input; a 30-frame strafe must then leave the
        // position exactly as it was.
        Engine.Find<PlayerMovementController>().Freeze = true;
        Vector3 frozen = Player.position;
        Hold("OpenMovement/Movement", 1, 0, 30);
        Assert.Equal(frozen, Player.position);
    }

    [Fact]
    public void BattleMode_TogglesToAFreeCameraThatSlidesAlongTheObstacleAndBack()
    {
        TestingLevelSceneInstaller level = Engine.Find<TestingLevelSceneInstaller>();
        InputAction.Find("OpenMovement/Movement").Perform(new Vector2(0, 1));
        Engine.Frames(5);
        // Battle mode is toggled while forward Movement is still held, with no Cancel; the
        // position taken next must hold over the following ten frames.
        InputAction.Find("Debug/ToggleBattleMode").Perform();
        Vector3 stood = Player.position;
        Engine.Frames(10);
        Assert.False(Controls.enabled);
        Assert.False(Engine.Find<PlayerAnimator>().enabled);
        Assert.Equal(stood, Player.position);

        Hold("BattleMode/Movement", 1, 0, 60);
        // The camera must end beyond x = 6 and more than 2.25 from (6, 1.6, -1.5); its position
        // serves as the failure message.
        Vector3 fromObstacle = Camera.position - new Vector3(6f, 1.6f, -1.5f);
        Assert.True(Camera.position.x > 6f && fromObstacle.magnitude > 2.25f, Camera.position.ToString());
        Hold("BattleMode/Watchment", 0, 1000, 5);
        // 270.1 is a pitch of -89.9 degrees wrapped into 0..360 by the stub's Degrees, which is
        // just short of looking straight up.
        Assert.Equal(270.1f, Camera.rotation.eulerAngles.x, 1);

        InputAction.Find("Debug/ToggleBattleMode").Perform();
        Engine.Frames(2);
        Assert.True(Controls.enabled && Engine.Find<PlayerAnimator>().enabled);
        Assert.Same(level, Engine.Find<TestingLevelSceneInstaller>());
        Hold("OpenMovement/Movement", 0, 1, 30);
        Assert.Equal(stood.z + 2f, Player.position.z, 1);
    }

    [Fact]
    public void LocationChecker_LogsEnteringAndLeavingASegment()
    {
        GameObject plainTrigger = new("PlainTrigger");
        plainTrigger.transform.position = Player.position;
        plainTrigger.AddComponent<SphereCollider>().isTrigger = true;
        Hold("OpenMovement/Movement", 0, -1, 60);
        Assert.Equal(1, Logged("Entered TestMiniOffice"));
        Assert.Equal(0, Logged("Exited"));
        Hold("OpenMovement/Movement", 0, -1, 80);
        // The bare Entered count staying at one shows that no other segment was entered on the
        // way.
        Assert.Equal(1, Logged("Entered"));
        Assert.Equal(1, Logged("Exited TestMiniOffice"));
        // Leaving the current segment falls back to the one before it: here none.
        Assert.Null(typeof(PlayerLocationChecker).GetField("_currentSegment", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Engine.Find<PlayerLocationChecker>()));
    }

    [Fact]
    public void PlayerLocationManager_LoadsTestOfficeAndSetsTheMotorAtTheOrigin()
    {
        KinematicCharacterMotor motor = Engine.Find<KinematicCharacterMotor>();
        // Only the constructor's effects are checked, with a SceneLoader built from null: it must
        // load TestOffice and put the motor at the origin.
        new PlayerLocationManager(new SceneLoader(null), motor);
        Assert.Equal("TestOffice", SceneManager.GetSceneByName("TestOffice").name);
        Assert.Equal(Vector3.zero, motor.transform.position);
    }
}
