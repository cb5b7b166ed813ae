/*
 * Loads Stage1 and builds a main camera and a player at (0, 3) for each test. It then checks spike
 * damage, camera shake, player blinking and the pause menu. The pause tests check which player
 * components, audio and time scale a pause switches off, and that unpausing restores them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : Stage
{
    readonly CameraController camera;
    readonly HealthController player;

    public PlayerTests()
    {
        // Stage1 is loaded first, so it is the active scene that the R restart in
        // WhilePausedAKeyLeavesTheStage is expected to reload.
        SceneManager.LoadScene("Stage1");
        camera = MainCamera();
        player = Player(0, 3);
    }

    [Fact]
    public void SpikesTakeTheirDamageOnceFromAPlayerThatStepsOnThem()
    {
        // The spikes sit at the origin, clear of the player at y 3, so health stays at 100 until
        // the player is moved onto them at y 0.8.
        var spikes = Thing("Spikes").AddComponent<SpikesController>();
        spikes.gameObject.AddComponent<BoxCollider2D>();
        spikes.damage = 10;
        Run(0.1f);
        Assert.Equal(100, player.health);

        player.transform.position = new Vector3(0, 0.8f, 0);
        Run(0.1f);
        Assert.True(camera.isShakcing);
        // After about 66 more frames standing on the spikes, health is 100 - 10 = 90, so damage is
        // taken only once.
        Run(1);
        Assert.Equal(90, player.health);
    }

    [Fact]
    public void CameraShakesAndPlayerBlinksForAWhileThenSettle()
    {
        camera.transform.position = new Vector3(1, 2, -10);
        var blink = player.GetComponent<PlayerBlink>();
        var sprite = player.GetComponent<SpriteRenderer>();
        camera.isShakcing = true;
        blink.isBlinking = true;
        bool moved = false, hidden = false, shown = false;
        // Twelve frames are enough to see the camera leave (1, 2) and the sprite hide and then
        // show again while both flags stay on.
        for (int frame = 0; frame < 12; frame++)
        {
            Engine.Step(Frame);
            moved |= camera.transform.position.x != 1 || camera.transform.position.y != 2;
            hidden |= !sprite.enabled;
            shown |= hidden && sprite.enabled;
        }
        Assert.True(moved && hidden && shown);
        Assert.True(camera.isShakcing && blink.isBlinking);

        // A second later the camera is back exactly at its start and the sprite is left visible.
        Run(1);
        Assert.Equal((1f, 2f, -10f), (camera.transform.position.x, camera.transform.position.y, camera.transform.position.z));
        Assert.True(sprite.enabled);
        Assert.False(camera.isShakcing || blink.isBlinking);
    }

    Pause PauseMenu()
    {
        GameObject menu = Thing("Pause");
        menu.AddComponent<AudioSource>();
        var pause = menu.AddComponent<Pause>();
        pause.pauseUI = menu.AddComponent<Canvas>();
        // One frame so the pause component has started before P is pressed.
        Engine.Step(Frame);
        return pause;
    }

    [Fact]
    public void PPausesAndUnpausesTheGame()
    {
        Pause pause = PauseMenu();
        var time = player.GetComponent<TimeController>();
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.GetComponent<WeaponController>().haveGun);

        Press(KeyCode.P);
        Assert.True(pause.paused && pause.pauseUI.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.False(camera.GetComponent<AudioSource>().enabled);
        Assert.False(player.GetComponent<PlayerMovementController>().enabled || time.enabled);
        Assert.False(player.GetComponent<SpaceTimeController>().enabled || player.GetComponent<WeaponController>().haveGun);

        // With isActive set, unpausing is expected to restore timeScale to timeSpeed rather than
        // 1.
        time.isActive = true;
        Press(KeyCode.P);
        Assert.False(pause.paused || pause.pauseUI.enabled);
        Assert.Equal(time.timeSpeed, Time.timeScale);
        Assert.True(camera.GetComponent<AudioSource>().enabled && time.enabled);
        Assert.True(player.GetComponent<PlayerMovementController>().enabled && player.GetComponent<SpaceTimeController>().enabled);
        Assert.True(player.GetComponent<WeaponController>().haveGun);
    }

    [Theory]
    [InlineData(KeyCode.Escape, "InterStage")]
    [InlineData(KeyCode.R, "Stage1")]
    public void WhilePausedAKeyLeavesTheStage(KeyCode key, string scene)
    {
        Pause pause = PauseMenu();
        // Before pausing, the key does nothing and the pause object survives. Once paused, Escape
        // loads InterStage and R reloads Stage1, destroying the pause object.
        Press(key);
        Assert.True(pause);
        Press(KeyCode.P);
        Press(key);
        Assert.False(pause);
        Assert.Equal(scene, ActiveScene);
    }
}
