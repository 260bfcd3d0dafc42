/*
 * Each test drives the game through Scene.Tap as a player would, then checks which GUI
 * placeholders are active, the time scale, the mute flags, the stored preferences and the printed
 * output. The constructor captures the console, wipes preferences and builds the scene with one
 * frame, so each test starts on the main screen. Engine state is static, so the taps within a test
 * act in order, and each one also runs a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests share the engine's static state one at a time.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The stubs print ads, shares, URLs and played clips to the console, so capturing it lets
        // the tests assert on them.
        Console.SetOut(output);
        // Clears preferences in memory, including any read from a saved file, so an earlier run
        // cannot change the start-up sound setting.
        PlayerPrefs.DeleteAll();
        Load();
    }

    void Load()
    {
        Scene.Build();
        Engine.Frame(Scene.FrameTime);
    }

    /// <summary>
    /// Names come in the order Scene.Build added them to Gui, and the exact array comparisons below
    /// rely on that order.
    /// </summary>
    static string[] Active() => Scene.Gui.Where(g => g.activeSelf).Select(g => g.name).ToArray();
    static Behaviour Input(string name) => (Behaviour)GameObject.Find("InputManager").GetComponent(name);
    static AudioSource[] Sources() => new[] { SoundManager.Instance.soundSource, SoundManager.Instance.musicSource };

    /// <summary>
    /// Splits on single spaces and fails the test, naming the line, when Scene.Tap matches nothing.
    /// </summary>
    void Tap(string line) => Assert.True(Scene.Tap(line.Split(' ')), line);

    [Fact]
    public void StartUpFollowsTheStoredSoundSetting()
    {
        Assert.All(Sources(), s => Assert.False(s.mute));
        Assert.Equal(new[] { "MainScreen", "arrow", "soundno", "volumeno" }, Active());

        PlayerPrefs.SetInt("sound", 0);
        // Rebuilding with sound stored as 0 shows start-up reading the setting: both sources come
        // up muted, and the yes icons replace the no icons.
        Load();
        Assert.All(Sources(), s => Assert.True(s.mute));
        Assert.Equal(new[] { "MainScreen", "arrow", "soundyes", "volumeyes" }, Active());
    }

    [Fact]
    public void ScreensFollowTheButtons()
    {
        Tap("GUIManager OnGameClicked");
        Assert.Equal(new[] { "GameScreen", "arrow", "soundno", "volumeno", "hideAble", "selectedButt0" }, Active());
        Assert.True(Input("SwitchingModes").enabled);
        Assert.Equal(1, Time.timeScale);

        Tap("GUIManager OnWeaponSelected 2");
        Tap("GUIManager OnPauseClicked");
        // Pausing shows the Unity ad, keeps the weapon 2 highlight and stops time with timeScale
        // 0.
        Assert.Contains("ad: Unity interstitial", output.ToString());
        Assert.Equal(new[] { "PauseScreen", "arrow", "soundno", "volumeno", "selectedButt2" }, Active());
        Assert.Equal(0, Time.timeScale);

        Tap("GUIManager OnGameClicked");
        Assert.Contains("selectedButt2", Active());
        Assert.DoesNotContain("selectedButt0", Active());

        Tap("GUIManager OnInstructionClicked");
        Assert.Equal(new[] { "InstructionScreen", "arrow", "soundno", "volumeno", "selectedButt2" }, Active());
    }

    [Fact]
    public void QuitDialogGoesBackOrQuits()
    {
        Tap("GUIManager OnGameClicked");
        Tap("GUIManager OnQuitClicked");
        Assert.Contains("ad: Heyzap interstitial", output.ToString());
        Assert.Contains("QuitScreen", Active());
        Assert.DoesNotContain("GameScreen", Active());

        Tap("GUIManager OnQuitNoClicked");
        Assert.Contains("GameScreen", Active());
        Assert.DoesNotContain("QuitScreen", Active());

        Tap("GUIManager OnQuitYesClicked");
        Assert.False(Engine.Running);
    }

    [Fact]
    public void BackKeyReturnsToTheMenu()
    {
        // The tagged Gun object lets the test see Escape remove it, and the stub's Destroy acts at
        // once, so the lookup below is already null.
        new GameObject("Gun").tag = "Gun";
        Tap("GUIManager OnGameClicked");
        Tap("GUIManager OnPauseClicked");
        string[] inputs = { "SwitchingModes", "BeatBuddy", "GunShot", "ClubBeater", "ThrowGernade", "MoveHead" };
        foreach (var name in inputs) Input(name).enabled = true;

        // The Escape key counts as released only during this one frame.
        Tap("Escape");
        Assert.Equal("MainScreen", Active()[0]);
        Assert.Null(GameObject.FindGameObjectWithTag("Gun"));
        Assert.All(inputs, name => Assert.False(Input(name).enabled));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundToggleMutesSwapsIconsAndStores()
    {
        Tap("GUIManager SoundOff");
        Assert.All(Sources(), s => Assert.True(s.mute));
        Assert.Equal(new[] { "MainScreen", "arrow", "soundyes", "volumeyes" }, Active());
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));

        Tap("GUIManager SoundOn");
        Assert.All(Sources(), s => Assert.False(s.mute));
        Assert.Equal(new[] { "MainScreen", "arrow", "soundno", "volumeno" }, Active());
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
    }

    [Fact]
    public void WeaponHighlightAndToolbar()
    {
        Tap("GUIManager OnGameClicked");
        Tap("GUIManager OnArrowClicked");
        Tap("GUIManager OnWeaponSelected 2");
        Assert.Equal(new[] { "GameScreen", "toolbar", "soundno", "volumeno", "hideAble", "selectedButt2" }, Active());
        Tap("GUIManager OnPauseClicked");
        // While paused, deltaTime is 0 in every frame, so the toolbar stays open; after resuming,
        // the same wait lets it close.
        Tap("wait 1.2");
        Assert.Contains("toolbar", Active());

        Tap("GUIManager OnGameClicked");
        Tap("wait 1.2");
        Assert.Contains("arrow", Active());
        Assert.DoesNotContain("toolbar", Active());

        Tap("GUIManager OnWeaponSelected 4");
        Assert.DoesNotContain(Active(), n => n.StartsWith("selectedButt"));
    }

    [Fact]
    public void RateAndShareHandOnTheStoreAddress()
    {
        Tap("GUIManager OnRateClicked");
        Tap("GUIManager ShareButton");
        string url = GUIManager.Instance.rateURL;
        Assert.Contains($"OpenURL {url}", output.ToString());
        Assert.Contains($"share: Play Beat The Cop! {url}", output.ToString());
    }

    [Fact]
    public void StartButtonPlaysTheDragSound()
    {
        Tap("GUIManager OnStartClicked");
        // Carriage returns are dropped so the check holds with either line ending, and the drag
        // sound must be the last thing printed.
        Assert.EndsWith("SoundManager plays DragSound\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void ClubSwingsBetweenItsTurningPointsAndStopsWhilePaused()
    {
        var club = GameObject.Find("Club").transform;
        float low = 0, high = 0;
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame(Scene.FrameTime);
            low = Math.Min(low, club.rotation.y);
            high = Math.Max(high, club.rotation.y);
        }
        Assert.InRange(high, 0.7f, 0.75f);
        Assert.InRange(low, -0.4f, -0.325f);

        // Long frames on the downswing overshoot the lower turning point; the club swings back up.
        while (club.rotation.y > -0.2f) Engine.Frame(Scene.FrameTime);
        high = 0;
        for (int i = 0; i < 10; i++)
        {
            // Frames of 0.1 s, five times the usual step, check that a large step still brings the
            // swing back under the same upper bound.
            Engine.Frame(0.1f);
            high = Math.Max(high, club.rotation.y);
        }
        Assert.InRange(high, 0.7f, 0.75f);

        Time.timeScale = 0;
        float y = club.rotation.y;
        // At timeScale 0, all of the wait's frames, about 50, have deltaTime 0, so the rotation
        // must stay exactly equal.
        Tap("wait 1");
        Assert.Equal(y, club.rotation.y);
    }

    [Fact]
    public void EachSoundEffectPlaysFromItsOwnSetOnTheSoundSource()
    {
        // Muting soundSource makes each line end in (muted), which shows that each effect plays
        // through soundSource and not musicSource.
        SoundManager.Instance.soundSource.mute = true;
        var effects = new[] { ("PlayBaseBallBatSound", "batSounds"), ("PlayDragSound", "DragSound"), ("PlayGunSound", "GunSound"),
            ("PlayGrenadeSound", "grenadeSounds"), ("PlaySlapSound", "punchSounds"), ("PlayScreamSound", "hurtSounds"),
            ("PlayButtonSound 1", "buttonSounds1") };
        foreach (var (tap, clip) in effects)
        {
            // Output is cleared each time, so the anchored pattern sees only this effect's line.
            output.GetStringBuilder().Clear();
            Tap("SoundManager " + tap);
            // A single clip prints its field name; a two-clip array prints the name followed by 0
            // or 1, which the optional digit allows.
            Assert.Matches($"^SoundManager plays {clip}[01]? \\(muted\\)\\s*$", output.ToString());
        }
    }
}
