/*
 * Gives every test a fresh start. The constructor resets Engine and points persistentDataPath at a
 * temp folder holding the save path, so tests create or check the game's save there. The helpers
 * then build tagged objects and step time in frames of one sixtieth of a second.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the few objects a test needs, as a scene would hold them, and runs frames. Each test starts
/// from an empty scene and no save.
/// </summary>
public abstract class Stage
{
    protected const int PlayerLayer = 8;
    protected const float Frame = 1f / 60;
    /// <summary>
    /// Tests write "Stage2" here to fake a saved game and check File.Exists to see whether a menu
    /// deleted it.
    /// </summary>
    protected readonly string save = Path.Combine(Path.GetTempPath(), "game-tests", "UpStairs.sav");

    protected Stage()
    {
        Engine.Reset();
        // Points the game's save folder at the directory of save, so its save file and this path
        // are the same file.
        Application.persistentDataPath = Path.GetDirectoryName(save);
        Directory.CreateDirectory(Application.persistentDataPath);
        // File.Delete does not throw when the file is missing, so a test always starts without a
        // save.
        File.Delete(save);
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static GameObject Thing(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector3(x, y, 0);
        return thing;
    }

    /// <summary>An inactive object with a body, for Instantiate to copy.</summary>
    protected static GameObject Prefab(string name)
    {
        GameObject prefab = Thing(name);
        prefab.SetActive(false);
        // A gravity scale of 0 keeps copies from falling on their own.
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0;
        return prefab;
    }

    protected static CameraController MainCamera()
    {
        GameObject camera = Thing("Main Camera", 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera.AddComponent<CameraController>();
    }

    protected static HealthController Player(float x, float y)
    {
        GameObject player = Thing("Player", x, y, "Player");
        player.layer = PlayerLayer;
        player.AddComponent<BoxCollider2D>();
        // The player has no gravity, so it stays where a test puts it.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerBlink>();
        player.AddComponent<PlayerMovementController>();
        player.AddComponent<TimeController>();
        player.AddComponent<WeaponController>();
        player.AddComponent<SpaceTimeController>();
        return player.AddComponent<HealthController>();
    }

    protected static void Run(float seconds)
    {
        // Rounds the frame count, so 0.9 s gives 54 frames and 0.2 s gives 12, rather than losing
        // one frame to float division.
        for (int frame = 0; frame < Math.Round(seconds / Frame); frame++) Engine.Step(Frame);
    }

    protected static void RunUntil(Func<bool> done, float seconds)
    {
        // Stops as soon as done holds, after at most about seconds / Frame frames (18 for 0.3 s),
        // then fails if it never held.
        for (int frame = 0; frame < seconds / Frame && !done(); frame++) Engine.Step(Frame);
        Assert.True(done());
    }

    protected static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Engine.Press(key);
        // All keys count as pressed in the same single frame.
        Engine.Step(Frame);
    }
}
