/*
 * Drives the menu, console, options, splash, credits and typewriter components through key presses
 * and timed frames, then checks the active scene, the save file and the text or visibility they
 * leave behind. Each test builds only the objects a component reads. Entry stacks menu entries one
 * unit apart on y, so a pointer's y position can be checked against its selection. The quit field
 * records Application.quitting, so a quit command can be asserted as an ordinary flag.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Stage
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this starts false in every test and turns true
    /// only once quitting is raised.
    /// </summary>
    bool quit;

    public MenuTests() => Application.quitting += () => quit = true;

    static GameObject Entry(float y) => Thing("Entry", 0, y);

    [Fact]
    public void ConsoleShowsRunsCommandsAndStaysAcrossASceneLoad()
    {
        MainCamera();
        GameObject box = Thing("Console");
        var canvas = box.AddComponent<Canvas>();
        var console = box.AddComponent<ConsoleController>();
        console.CommandText = box.AddComponent<InputField>();
        console.Text = box.AddComponent<Text>();
        // One frame first, so the console has started and begins hidden before Period toggles it
        // on and off again.
        Engine.Step(Frame);
        Assert.False(canvas.enabled);
        Press(KeyCode.Period);
        Assert.True(canvas.enabled && Cursor.visible);
        Press(KeyCode.Period);
        Assert.False(canvas.enabled);

        // With no save on disk, "Delete saves" reports the missing file and "Jump" is not
        // understood. Each message is appended after a newline and a space. "Quit" raises quitting
        // and loads no scene.
        foreach (string command in new[] { "Delete saves", "Jump", "Quit" })
        {
            console.CommandText.text = command;
            console.Command();
        }
        Assert.Equal("\n Can't find any data file\n Can't understand Jump", console.Text.text);
        Assert.True(quit);
        Assert.Equal("", ActiveScene);

        // Once a save exists, the same command removes it and loads InterStage.
        File.WriteAllText(save, "Stage2");
        console.CommandText.text = "Delete saves";
        console.Command();
        Assert.False(File.Exists(save));
        Assert.Equal("InterStage", ActiveScene);
        Engine.Step(Frame);
        // A fresh camera stands in for what the loaded scene would hold. Assert.True(console) uses
        // Unity's object-to-bool conversion, which is false once the object is destroyed, so it
        // shows the console outlived the load.
        CameraController camera = MainCamera();
        Engine.Step(Frame);
        Assert.True(console);
        Assert.EndsWith("Reloading", console.Text.text);

        // Reload is expected to destroy the camera made for the loaded scene while the console
        // survives again.
        console.CommandText.text = "Reload";
        console.Command();
        Engine.Step(Frame);
        Assert.False(camera);
        Assert.True(console);
    }

    InterStageSelection BetweenLevels()
    {
        // The controllers carry their tags, since the tagged objects are what the menu works with.
        // The step lets the pointer settle on the top entry, at y 4.
        Thing("Scene controller", 0, 0, "SceneController").AddComponent<SceneController>();
        Thing("Game controller", 0, 0, "GameController").AddComponent<GameController>();
        var menu = Thing("Pointer").AddComponent<InterStageSelection>();
        (menu.continueB, menu.newGameB, menu.saveQuitB, menu.optionsB, menu.credits) = (Entry(4), Entry(3), Entry(2), Entry(1), Entry(0));
        Engine.Step(Frame);
        return menu;
    }

    [Fact]
    public void BetweenLevelsPointerStaysWithinItsFiveEntries()
    {
        InterStageSelection menu = BetweenLevels();
        Assert.Equal((1f, 4f), (menu.transform.position.x, menu.transform.position.y));
        // Up at the top stays on 0. Five S presses and one Down clamp at 4, with y 0. W and Up
        // then move 4 to 3 to 2, which is y 2. Confirming entry 2 with the joystick button quits.
        Press(KeyCode.UpArrow);
        Assert.Equal(0, menu.selection);
        for (int i = 0; i < 5; i++) Press(KeyCode.S);
        Press(KeyCode.DownArrow);
        Assert.Equal((4, 0f), (menu.selection, menu.transform.position.y));
        Press(KeyCode.W);
        Press(KeyCode.UpArrow);
        Assert.Equal((2, 2f), (menu.selection, menu.transform.position.y));
        Engine.Press("joystick button 0");
        Engine.Step(Frame);
        Assert.True(quit);
    }

    [Theory]
    [InlineData(0, true, "Stage2")]
    [InlineData(0, false, "Bootstrap")]
    [InlineData(1, true, "Bootstrap")]
    [InlineData(3, false, "OptionsMenu")]
    [InlineData(4, false, "Credits")]
    public void BetweenLevelsEntryDoesItsJob(int entry, bool saved, string scene)
    {
        if (saved) File.WriteAllText(save, "Stage2");
        InterStageSelection menu = BetweenLevels();
        // Each Down moves one entry, and Mouse0 confirms. Continue loads the saved scene, or
        // Bootstrap with no save. New game loads Bootstrap and deletes the save, which is why the
        // save survives only when entry != 1. Every choice loads a scene that destroys the menu.
        for (int i = 0; i < entry; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Mouse0);
        Assert.Equal(scene, ActiveScene);
        Assert.Equal(saved && entry != 1, File.Exists(save));
        Assert.False(menu);
    }

    [Fact]
    public void OptionsSetTheResolutionFullScreenAndMute()
    {
        // Six entries sit at y 5 down to 0. W at the top keeps selection 0 at y 5.
        Camera camera = MainCamera().GetComponent<Camera>();
        var options = Thing("Pointer").AddComponent<Options>();
        options.ratio = Thing("Ratio").AddComponent<Ratio>();
        (options.res1, options.res2, options.res3, options.res4, options.fullScreen, options.Muted) = (Entry(5), Entry(4), Entry(3), Entry(2), Entry(1), Entry(0));
        options.fullScreen.AddComponent<Text>();
        options.Muted.AddComponent<Text>();
        Press(KeyCode.W);
        Assert.Equal((0, 5f), (options.selection, options.transform.position.y));

        // Both keys land in one frame. The move applies first, so the click confirms the second
        // entry, which sets 1024 by 720 and a matching camera aspect.
        Press(KeyCode.S, KeyCode.Mouse0);
        Assert.Equal((1024, 720), (Screen.width, Screen.height));
        Assert.Equal(1024f / 720, camera.aspect);
        // From 1, three Downs reach 4, the full screen toggle. Later, S reaches 5 and a second S
        // clamps there while Mouse0 mutes, setting volume to 0. Another click restores volume 1.
        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Mouse0);
        Assert.False(Screen.fullScreen);
        Assert.Equal("Full Screen: NO", options.fullScreen.GetComponent<Text>().text);
        Press(KeyCode.S);
        Press(KeyCode.S, KeyCode.Mouse0);
        Assert.Equal((5, 0f), (options.selection, options.transform.position.y));
        Assert.Equal(("Muted: YES", 0f), (options.Muted.GetComponent<Text>().text, AudioListener.volume));
        Press(KeyCode.Mouse0);
        Assert.Equal(("Muted: NO", 1f), (options.Muted.GetComponent<Text>().text, AudioListener.volume));

        Press(KeyCode.Escape);
        Assert.Equal("InterStage", ActiveScene);
    }

    [Fact]
    public void MainMenuSplashAndCreditsLeaveOnTheirKeyOrTime()
    {
        // The main menu loads nothing by itself within a second and leaves only on KeypadEnter.
        Thing("Main menu").AddComponent<MainMenuController>();
        Run(1);
        Assert.Equal("", ActiveScene);
        Press(KeyCode.KeypadEnter);
        Assert.Equal("Bootstrap", ActiveScene);

        // With ImageTime 1 and loadTime 2, the canvas shows at 0.9 s and is hidden at 1.1 s with
        // the image shown. The scene is still Bootstrap at 1.9 s and MainMenu at 2.1 s.
        var splash = Thing("Splash").AddComponent<SplashScreenController>();
        (splash.ImageTime, splash.loadTime) = (1, 2);
        splash.canvas = splash.gameObject.AddComponent<Canvas>();
        splash.image = Thing("Image");
        splash.image.AddComponent<SpriteRenderer>().enabled = false;
        Run(0.9f);
        Assert.True(splash.canvas.enabled);
        Run(0.2f);
        Assert.False(splash.canvas.enabled);
        Assert.True(splash.image.GetComponent<SpriteRenderer>().enabled);
        Run(0.8f);
        Assert.Equal("Bootstrap", ActiveScene);
        Run(0.2f);
        Assert.Equal("MainMenu", ActiveScene);

        // With creditsDuration 3, credits stay until at least 2.9 s and are gone by 3.1 s.
        // Pressing W after one second leaves at once.
        foreach (KeyCode? key in new KeyCode?[] { null, KeyCode.W })
        {
            SceneManager.LoadScene("Credits");
            Thing("Credits").AddComponent<Credits>().creditsDuration = 3;
            Run(key == null ? 2.9f : 1);
            Assert.Equal("Credits", ActiveScene);
            if (key == null) Run(0.2f); else Press(key.Value);
            Assert.Equal("InterStage", ActiveScene);
        }
    }

    [Fact]
    public void TypewriterTypesTheWholeTextOneCharacterAFrameAfterTenSeconds()
    {
        // No output appears for 9.9 s. The first character appears within the next 0.3 s, each
        // later frame adds one more, and "Hello" is complete a second later.
        GameObject box = Thing("Typewriter");
        var typewriter = box.AddComponent<TypeWritterEffect>();
        typewriter.input = box.AddComponent<Text>();
        typewriter.input.text = "Hello";
        typewriter.Output = Thing("Output").AddComponent<Text>();
        Run(9.9f);
        Assert.Equal("", typewriter.Output.text);
        RunUntil(() => typewriter.Output.text != "", 0.3f);
        Assert.Equal("H", typewriter.Output.text);
        Engine.Step(Frame);
        Assert.Equal("He", typewriter.Output.text);
        Run(1);
        Assert.Equal("Hello", typewriter.Output.text);
    }
}
