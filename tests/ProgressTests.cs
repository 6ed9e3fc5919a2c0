/*
 * Plays the program through Session command scripts and checks what lasts across restarts:
 * leaderboard rank, collected leaves, garage choices, options, the player, ghost and prefs files,
 * and mute state. Each helper builds on toLevel1, which walks from the start to a running level 1,
 * or on seed, which overwrites the player file and restarts so the program starts from that file.
 * Most tests use one Session and its own data folder. The leaderboard test shares a folder and a
 * server file across sessions, so later runs see what earlier ones stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>From the start: welcome menu, chapters, levels, level 1, its comic skipped.</summary>
    static void toLevel1(Session s)
    {
        // Each Return is followed by a wait so the next screen is open before the next press
        // lands; the final wait of 2 lets the race start before callers drive.
        s.run("wait 6", "press Return", "wait 1", "press Return", "wait 1", "press Return", "wait 1", "press Return", "wait 2");
    }

    /// <summary>
    /// Drives level 1 past the finish and returns the whole screen text, so callers can read the
    /// win window or see that it lacks a Top row.
    /// </summary>
    static string raceLevel1(Session s)
    {
        toLevel1(s);
        // The wait after the hold lets the win window and any leaderboard reply appear before the
        // screen is read.
        s.run("hold UpArrow 600", "wait 3");
        return s.screen();
    }

    /// <summary>
    /// One frame after each press gives the menu a frame to take that key before the next one
    /// arrives.
    /// </summary>
    static void keys(Session s, params string[] names)
    {
        foreach (string k in names) s.run("press " + k, "frames 1");
    }

    /// <summary>
    /// The first wait lets the starting run finish before the file is replaced, so the restart
    /// reads the file written here.
    /// </summary>
    internal static void seed(Session s, params string[] collected)
    {
        s.run("wait 6");
        PlayerData pd = new PlayerData();
        // Only time and collected are set; the collected flags are what the leaf and paint checks
        // below depend on.
        foreach (string level in collected) pd.results[level] = new Result { time = 2000f, collected = true };
        Saver.saveUserToFile(pd);
        s.restart();
    }

    [Fact]
    public void leaderboardShowsTopRowRankKeptByServerAndSurvivesServerDown()
    {
        // The same folder and leaderboard file are reused by the first two sessions, so the second
        // run finds the first run's player file and the server reloads its results.
        string data = Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N")), file = Path.Combine(data, "leaderboard.json");
        using (Server server = new Server(file))
        using (Session s = new Session(server.url, data))
        {
            toLevel1(s);
            s.run("hold UpArrow 60", "wait 1", "hold UpArrow 600", "wait 3");
            // A reachable server gives a uid of its own; "slow_user" is what the third session,
            // with no server argument, ends up with.
            Assert.NotEqual("slow_user", Sender.uid);
            // The screens must list WinWindow, InGameUI and Top in that order, and a later line
            // must show the first row, index 1.
            Assert.Matches(@"screens: WinWindow, InGameUI, Top\n(.*\n)*  ind: 1\.", s.screen());
            Assert.Contains(Top.topData.top, row => row.uid == Sender.uid);
        }
        // Both the server process and the program are new here, so the rank can only come from the
        // leaderboard file and the saved player file.
        using (Server server = new Server(file))
        using (Session s = new Session(server.url, data))
        {
            // One Return from the start reaches the screen that shows the global rank.
            s.run("wait 6", "press Return", "wait 1");
            Assert.Contains("Rank: Global rank: 1", s.screen());
            // The first Return was already pressed, so three more reach level 1, matching
            // toLevel1's four.
            s.run("press Return", "wait 1", "press Return", "wait 1", "press Return", "wait 2", "hold UpArrow 600", "wait 3");
            // The same gas input gives the same time as the first run, 0:08.248, again at index 1.
            Assert.Contains("ind: 1.\n  time: 0:08.248", s.screen());
            Assert.Contains(Top.topData.top, row => row.uid == Sender.uid);
        }
        // No server argument and a fresh folder: nothing answers, so the win window has no Top and
        // the uid falls back to "slow_user".
        using (Session s = new Session())
        {
            string win = raceLevel1(s);
            Assert.Contains("title: AWESOME!", win);
            Assert.DoesNotContain("Top", win);
            Assert.Equal("slow_user", Sender.uid);
            s.run("press Return", "wait 2");
            // Enter moves on from the win window; the next level's screen shows Target2 as
            // 0:14.00.
            Assert.Contains("Target2: 0:14.00", s.screen());
        }
    }

    [Fact]
    public void leafIsCollectedOnceSavedAndUnlocksPaint()
    {
        using (Session s = new Session())
        {
            // Two collected leaves are seeded, so picking up level 1's leaf brings the count to
            // three, which shows the paint hint.
            seed(s, "2Turns", "Jump4");
            toLevel1(s);
            // 420 is short of the 600 that crosses the finish, so the leaf is taken mid-race:
            // level 0 still has no stars while its save already marks the leaf collected.
            s.run("hold UpArrow 420");
            Assert.Contains("Hint: New paint unlocked!", s.screen());
            Assert.Equal(0, Globals.getLevelStars(0));
            Assert.Null(GameObject.Find("Leaf"));
            Assert.True(Saver.loadUserFromFile().results["LevelFirst"].collected);
            s.restart();
            toLevel1(s);
            // Checking that the level is on screen first makes the missing Leaf mean the level
            // left it out, not that the scene had not loaded.
            Assert.Contains("Target0: 0:10.00", s.screen());
            Assert.Null(GameObject.Find("Leaf"));
        }
    }

    [Fact]
    public void garageKeepsChosenPaintAndKitAndRefusesLockedOnes()
    {
        using (Session s = new Session())
        {
            // Three seeded leaves give some paints while others stay locked, so the keys below
            // meet both an allowed and a refused choice.
            seed(s, "LevelFirst", "2Turns", "Chain3");
            s.run("wait 6", "press R", "wait 1");
            keys(s, "UpArrow", "RightArrow", "Return", "RightArrow");
            // Moving one past the chosen paint shows the locked hint; the choice already made with
            // Return is kept.
            Assert.Contains("Hint: collect leaves to unlock paints", s.screen());
            keys(s, "RightArrow", "Return", "RightArrow");
            Assert.Contains("Hint: complete chapters to unlock mods", s.screen());
            // Backspace leaves the garage before the restart, so the restart reads the choice back
            // from the player file.
            s.run("press Backspace", "wait 1");
            s.restart();
            s.run("wait 6");
            PlayerData pd = Saver.loadUserFromFile();
            // The chosen paint and kit are both index 1, the ones picked before each refused step
            // right.
            Assert.Equal((1, 1), (pd.color, pd.mod));
            Assert.True(Globals.playerCar.bodyMods.mods[1].activeSelf);
        }
    }

    [Fact]
    public void optionsChangedByKeysReachTheGameAndAreKept()
    {
        using (Session s = new Session())
        {
            // A joystick is registered first so the options screen offers the gamepad rows reached
            // below.
            Input.hostJoysticks("pad");
            s.run("wait 6", "press C", "wait 1");
            keys(s, "RightArrow", "DownArrow", "DownArrow", "RightArrow");
            // Sounds start at 0.8, the default seen in the settings test, and one RightArrow
            // raises them to 0.9.
            Assert.Equal(0.9f, SoundControl.effectsVolume);
            Assert.False(Globals.playerCar.ghost.gameObject.activeSelf);
            keys(s, "DownArrow", "DownArrow", "DownArrow", "RightArrow", "DownArrow", "DownArrow", "DownArrow", "RightArrow");
            Assert.Contains("Value: < Triggers >", s.screen());
            // With Triggers chosen, axis 3 of joystick 1 at -1 reads as full gas.
            Input.hostJoyAxis(1, 3, -1f);
            Assert.Equal(1f, GPInput.GetAxis(GameAxes.Gas));
            s.run("press Backspace", "wait 1");
            s.restart();
            s.run("wait 6");
            // Triggers is stored as gas_axis 1 and ghost off as 0, and each value survives the
            // restart.
            Assert.Equal((0.9f, 0f, 1f), (Settings.getValue("sounds"), Settings.getValue("ghost"), Settings.getValue("gas_axis")));
            Assert.Equal(0.9f, SoundControl.effectsVolume);
        }
    }

    [Fact]
    public void filesRoundTripAndDamagedOnesGiveDefaults()
    {
        using (Session s = new Session())
        {
            s.run("wait 6");
            // Every field is set away from its default so the round trip shows each one is written
            // and read back.
            PlayerData pd = new PlayerData { tut = true, tries = 3, mod = 1, uid = "abc", settings = new Dictionary<string, float> { { "sounds", 0.3f } } };
            pd.results["Jump4"] = new Result { time = 700.5f, pit = true, collected = true };
            Saver.saveUserToFile(pd);
            Saver.saveGhostToFile(new Dictionary<string, float[]> { { "Jump4", new float[] { 1, 2, 3, 4, 5, 6 } } });
            PlayerData back = Saver.loadUserFromFile();
            Assert.Equal((true, 3, 1, "abc", 0.3f), (back.tut, back.tries, back.mod, back.uid, back.settings["sounds"]));
            Assert.Equal((700.5f, true), (back.results["Jump4"].time, back.results["Jump4"].collected));
            Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6 }, Saver.loadGhostFromFile()["Jump4"]);

            // Overwriting both files with unreadable text makes the user load fall back to the
            // "slow_user" uid and the ghost load to an empty map.
            File.WriteAllText(Saver.userFilePath, "damaged");
            File.WriteAllText(Saver.ghostFilePath, "damaged");
            Assert.Equal("slow_user", Saver.loadUserFromFile().uid);
            Assert.Empty(Saver.loadGhostFromFile());

            // The prefs store is separate from the player file; the restart shows it kept tries,
            // time and the pit flag.
            PrefsSaver.saveToFile(pd);
            s.restart();
            PlayerData prefs = PrefsSaver.loadFromFile();
            Assert.Equal((3, 700.5f, true), (prefs.tries, prefs.results["Jump4"].time, prefs.results["Jump4"].pit));
        }
    }

    [Fact]
    public void settingsSetDataTakesSavedValuesOverDefaultsAndAppliesThem()
    {
        using (Session s = new Session())
        {
            s.run("wait 6");
            // Only sounds and ghost are given, so music keeps its default 0.8 while sounds becomes
            // 0.2 and the ghost is hidden.
            Settings.setData(new Dictionary<string, float> { { "sounds", 0.2f }, { "ghost", 0f } });
            Assert.Equal((0.2f, 0.8f), (SoundControl.effectsVolume, SoundControl.musicVolume));
            Assert.False(Globals.playerCar.ghost.gameObject.activeSelf);
            // Null leaves every value at its default, sounds 0.8, ghost 1, sensitivity 0.5 and
            // gamepad 1, and applies them, so the ghost shows again.
            Settings.setData(null);
            Assert.Equal((0.8f, 1f, 0.5f, 1f), (Settings.getValue("sounds"), Settings.getValue("ghost"), Settings.getValue("sensitivity"), Settings.getValue("gamepad")));
            Assert.Equal(0.8f, SoundControl.effectsVolume);
            Assert.True(Globals.playerCar.ghost.gameObject.activeSelf);
        }
    }

    [Fact]
    public void gamepadAxesReadTheChosenJoystickWithGasForwardPositive()
    {
        using (Session s = new Session())
        {
            s.run("wait 6");
            Input.hostJoyAxis(1, 1, 0.5f);
            Input.hostJoyAxis(1, 2, -0.4f);
            Input.hostJoyAxis(1, 3, -1f);
            // The axes are set before any joystick is registered, so Turn still reads 0.
            Assert.Equal(0f, GPInput.GetAxis(GameAxes.Turn));
            Input.hostJoysticks("pad");
            // init runs after the pad is registered so GPInput picks it up.
            GPInput.init();
            // Turn and UpDown read axes 1 and 2 as set; Gas reads UpDown negated, so the stick at
            // -0.4 gives gas 0.4 and forward counts as positive.
            Assert.Equal((0.5f, -0.4f, 0.4f), (GPInput.GetAxis(GameAxes.Turn), GPInput.GetAxis(GameAxes.UpDown), GPInput.GetAxis(GameAxes.Gas)));
            // gas_axis 1 switches Gas to axis 3, where -1 gives full gas 1.
            Settings.setValue("gas_axis", 1, false);
            Assert.Equal(1f, GPInput.GetAxis(GameAxes.Gas));
            // device 1 reads a different joystick from the one whose axes were set, so Turn drops
            // to 0.
            Settings.setValue("device", 1, false);
            Assert.Equal(0f, GPInput.GetAxis(GameAxes.Turn));
        }
    }

    [Fact]
    public void mutingKeepsTheVolumeThroughPrefs()
    {
        using (Session s = new Session())
        {
            SoundControl.effectsVolume = 0.6f;
            SoundControl.musicVolume = 0.4f;
            // Muting zeroes the effects volume but keeps 0.6 as the volume to restore on unmute.
            SoundControl.muteEffects();
            Assert.Equal((0f, 0.6f, true), (SoundControl.effectsVolume, SoundControl.unmuteEffectsVolume, SoundControl.effectsMuted));
            PrefsSaver.saveSoundPrefs();
            s.restart();
            PrefsSaver.loadFromFile();
            Assert.Equal((0f, 0.6f, true), (SoundControl.effectsVolume, SoundControl.unmuteEffectsVolume, SoundControl.effectsMuted));
            // Music was never muted, so it comes back at 0.4 and unmuted.
            Assert.Equal((0.4f, false), (SoundControl.musicVolume, SoundControl.musicMuted));
        }
    }
}
