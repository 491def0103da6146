/*
 * Builds the console world that Program drives. Start empties the engine, registers under each
 * scene name in SceneManager.Contents the method that creates that scene's objects, and adds the
 * Bootstrapper, whose Start runs only once Engine.Frames is called. The Testing builder places the
 * spawn point, an installer given its data by reflection, an interactable sphere and an obstacle.
 * Each segment builder places a trigger sphere tagged with its location, and Print writes the
 * camera and player poses.
 */
using System;
using System.Reflection;
using Code.Game.Cleaning.Player;
using Code.Game.OfficeGame.Entities;
using Code.Game.OfficeGame.Location;
using Code.Game.TestingLevel;
using Code.Infrastructure.App;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does what the Unity player does: starts the first scene's Bootstrapper and holds what each scene would hold.
/// </summary>
public static class Host
{
    public static readonly Vector3 SpawnPoint = new(0f, 0f, -2f);

    public static void Start()
    {
        // Reset comes first so that a repeated Start begins with no objects, queued frame work,
        // loaded scenes, touching colliders or actions, and so that awaits resume inside Frames.
        Engine.Reset();
        SceneManager.Contents["Testing"] = Testing;
        SceneManager.Contents["FirstTestingSegment"] = () => Segment(LocationIDs.TestMiniOffice, new Vector3(0f, 0f, -8f));
        SceneManager.Contents["SecondTestingSegment"] = () => Segment(LocationIDs.TestOffice, new Vector3(-8f, 0f, -2f));
        new GameObject("Bootstrapper").AddComponent<Bootstrapper>();
    }

    public static void Print()
    {
        PlayerControlsProvider controls = Engine.Find<PlayerControlsProvider>();
        // Before the factory has built the player, controls is null and the line shows "none" and
        // "off".
        Console.WriteLine($"camera {Pose(Engine.Find<Camera>())} | player {Pose(controls)} controls {(controls?.enabled == true ? "on" : "off")}");
    }

    private static string Pose(Component component) =>
        component == null ? "none" : $"{component.transform.position} {component.transform.rotation.eulerAngles}";

    private static void Testing()
    {
        Transform spawnPoint = new GameObject("PlayerSpawnPoint").transform;
        spawnPoint.position = SpawnPoint;
        TestingLevelSceneInstaller installer = new GameObject("SceneContext").AddComponent<TestingLevelSceneInstaller>();
        // Serialized private fields are set the way the engine's deserializer does.
        typeof(TestingLevelSceneInstaller).GetField("testingLevelData", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(installer, new TestingLevelData { playerSpawnPoint = spawnPoint });
        // From (0, 1.6, -2), eye height above the spawn point, looking along +z, the sphere's near
        // surface is 3.5 away, inside the 5-unit interact reach.
        Sphere("TestInteractableEntity", new Vector3(0f, 1.6f, 2f), 0.5f).gameObject.AddComponent<TestInteractableEntity>();
        Sphere("Obstacle", new Vector3(6f, 1.6f, -1.5f), 2f);
    }

    private static void Segment(LocationIDs locationID, Vector3 position)
    {
        SphereCollider trigger = Sphere(locationID + "Segment", position, 2f);
        trigger.isTrigger = true;
        LocationSegment segment = trigger.gameObject.AddComponent<LocationSegment>();
        segment.locationID = locationID;
        trigger.gameObject.AddComponent<LocationSegmentTrigger>().segment = segment;
    }

    /// <summary>
    /// The collider is returned so that callers can make it a trigger or add components to its
    /// object.
    /// </summary>
    private static SphereCollider Sphere(string name, Vector3 position, float radius)
    {
        GameObject sphere = new(name);
        sphere.transform.position = position;
        SphereCollider collider = sphere.AddComponent<SphereCollider>();
        collider.radius = radius;
        return collider;
    }
}
