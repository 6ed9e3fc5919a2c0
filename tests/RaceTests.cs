/*
 * Plays level 1 through keys, gamepad axes and buttons, touch buttons and the mouse, and checks
 * menus, the win window, saved results and ghosts, pause, restarts, water, road edges, braking,
 * camera and checkpoints. toLevelOne reaches the race with Escape skipping the comic. car and
 * moveCar read the player car's transform and place it anywhere on the track, which the water,
 * restore-point and checkpoint tests use. One test starts a server process to post another
 * player's ghost before racing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Escape at the comic takes the place of toLevel1's fourth Return; Take(8) drops the final
    /// wait so a test can act during the start.
    /// </summary>
    static readonly string[] toLevelOne = { "wait 6", "press Return", "wait 1", "press Return", "wait 1", "press Return", "wait 1", "press Escape", "wait 3" };

    /// <summary>
    /// Read anew on each use, so it returns whatever car Globals holds at that moment.
    /// </summary>
    static Transform car { get { return Globals.playerCar.transform; } }

    /// <summary>
    /// Sets only the position, at x 0, and leaves the car's rotation as it is.
    /// </summary>
    static void moveCar(float y, float z) { car.position = new Vector3(0f, y, z); }

    [Fact]
    public void keysLeadThroughMenuToLevelOneWithItsComicAndBackOut()
    {
        using (Session s = new Session())
        {
            s.run("wait 6", "press Return", "wait 1");
            Assert.StartsWith("screens: Chapters3D", s.screen());
            s.run("press Return", "wait 1");
            Assert.StartsWith("screens: LevelsGrid", s.screen());
            // Level 2 is locked at the start, as the rules test shows, so Return on it stays on
            // LevelsGrid.
            s.run("press RightArrow", "wait 1", "press Return", "wait 2");
            Assert.StartsWith("screens: LevelsGrid", s.screen());
            s.run("press Backspace", "wait 1");
            Assert.StartsWith("screens: Chapters3D", s.screen());
            s.run("press Backspace", "wait 1");
            Assert.StartsWith("screens: Welcome3D", s.screen());
            // LeftArrow goes back to level 1, whose Return opens its comic.
            s.run("press Return", "wait 1", "press Return", "wait 1", "press LeftArrow", "wait 1", "press Return", "wait 1");
            Assert.StartsWith("screens: Comic", s.screen());
            s.run("press Escape", "wait 3");
            Assert.StartsWith("screens: InGameUI", s.screen());
            Assert.Contains("Target0: 0:10.00", s.screen());
        }
    }

    [Fact]
    public void gasDrivesOverFinishToWinWindowSavesResultAndEnterGoesOn()
    {
        using (Session s = new Session())
        {
            s.run(toLevelOne);
            s.run("hold UpArrow 600", "wait 1");
            string win = s.screen();
            Assert.Contains("title: AWESOME!", win);
            Assert.Contains("time: Time:        0:08.248", win);
            WinWindow3D w = UnityEngine.Object.FindObjectOfType<WinWindow3D>();
            // 0:08.248 is about 495 frames, under the 600-frame three-star limit seen in the rules
            // test, so three stars show the star material.
            Assert.Equal(3, w.stars.Count(r => r.sharedMaterial == w.starMat));
            Assert.Equal(Globals.lastRace.time, Saver.loadUserFromFile().results["LevelFirst"].time);
            float[] ghost = Saver.loadGhostFromFile()["LevelFirst"];
            // The value four from the end lies between 75 and 80, where the checkpoint test puts
            // the car to cross the finish.
            Assert.InRange(ghost[ghost.Length - 4], 75f, 80f);
            s.run("press Return", "wait 1");
            // Enter on the win window goes on to level index 1, whose target is 0:12.00.
            Assert.Equal(1, Globals.cLevel);
            Assert.Contains("Target0: 0:12.00", s.screen());
        }
    }

    [Fact]
    public void nextRunShowsSavedGhostAndTopRowTogglesOtherPlayersGhost()
    {
        using (Server server = new Server())
        using (Session s = new Session(server.url))
        {
            s.run("wait 6");
            string me = Sender.uid, other = null;
            // The new user's uid comes back through the callback, so the wait below lets it arrive
            // before it is used.
            Sender.newUser((r, e) => other = r);
            s.run("wait 1");
            Sender.uid = other;
            // 600 points at x 3, y 0.5, with z equal to the point index, posted as the other
            // player with time 400.
            Sender.sendResult("LevelFirst", 400f, 1, string.Join(",", Enumerable.Range(0, 600).Select(i => "3,0.5," + i + ",0,0,0")), (r, e) => { });
            Sender.uid = me;
            // The start wait already ran above, so only the menu steps are replayed.
            s.run(toLevelOne.Skip(1).ToArray());
            // The first race saves the player's own ghost; R restarts and GhostBtn turns on the
            // other player's ghost for the next run.
            s.run("hold UpArrow 600", "wait 3", "press R", "wait 3", "click GhostBtn", "wait 1", "hold UpArrow 200");
            Ghost loaded = Globals.playerCar.ghostLoaded, own = Globals.playerCar.ghost;
            Assert.True(own.gameObject.activeSelf);
            // The same gas input replays the same path, so the own ghost stays at most 0.5 behind
            // the car.
            Assert.InRange(car.position.z - own.transform.position.z, 0f, 0.5f);
            Assert.True(loaded.gameObject.activeSelf);
            Assert.Equal(3f, loaded.transform.position.x);
            // The loaded ghost follows the posted z values, which grow by one per point, so after
            // the hold it sits between 150 and 200.
            Assert.InRange(loaded.transform.position.z, 150f, 200f);
            // A second click on GhostBtn turns the other player's ghost back off.
            s.run("press R", "wait 3", "click GhostBtn", "hold UpArrow 60");
            Assert.False(loaded.gameObject.activeSelf);
        }
    }

    /// <summary>Tilts the pad's stick axis (1 right, 2 down) fully and back, n times.</summary>
    static void tilt(Session s, int axis, int n)
    {
        // Each tilt goes back to 0 before the next, so every one counts as a fresh move.
        for (int i = 0; i < n; i++) s.run("axis 1 " + axis + " 1", "frames 1", "axis 1 " + axis + " 0", "frames 1");
    }

    [Fact]
    public void padButtonsLeadToLevelOneItsTriggersDriveOverFinishAndItsStickSteers()
    {
        using (Session s = new Session())
        {
            // JoystickButton3 opens the options, the pad's equivalent of C in the options test.
            s.run("pad Pad", "wait 6", "press JoystickButton3", "wait 1");
            tilt(s, 2, 5);
            tilt(s, 1, 1);
            tilt(s, 2, 3);
            tilt(s, 1, 1);
            Assert.Contains("Value: < Triggers >", s.screen());
            // JoystickButton0 stands for Return and JoystickButton1 for Backspace and for Escape
            // at the comic.
            s.run("press JoystickButton1", "wait 1", "press JoystickButton0", "wait 1", "press JoystickButton0", "wait 1",
                "press JoystickButton0", "wait 1", "press JoystickButton1", "wait 3");
            Assert.StartsWith("screens: InGameUI", s.screen());
            // With Triggers chosen, axis 3 at -1 is full gas, enough to reach the finish within
            // the wait.
            s.run("axis 1 3 -1", "wait 10");
            Assert.Contains("title: AWESOME!", s.screen());
            // JoystickButton2 restarts like R, and axis 1 at 1 steers right, so the car ends at x
            // above 1.
            s.run("press JoystickButton2", "axis 1 1 1", "wait 2");
            Assert.True(car.position.x > 1f);
            // Touch buttons drive over the keys; left stays held when right is let go.
            s.run("axis 1 1 0", "axis 1 3 0", "press JoystickButton2", "wait 1");
            UnityStandardAssets.Vehicles.Car.CarUserControl touch = car.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>();
            touch.touchButtonGas(true);
            touch.touchButtonLeft(true);
            touch.touchButtonRight(true);
            // Only the right button is released; the left one stays held, so the car ends at x
            // below -1.
            touch.touchButtonRight(false);
            s.run("wait 2");
            Assert.True(car.position.x < -1f);
        }
    }

    [Fact]
    public void escapePausesAndResumesRRestartsFallInWaterRestartsAndBackspaceExitsToMenu()
    {
        using (Session s = new Session())
        {
            s.run(toLevelOne);
            // Escape pauses after a short drive; the gas held below must then leave z unchanged.
            s.run("hold UpArrow 60", "press Escape");
            float z = car.position.z;
            s.run("hold UpArrow 60");
            Assert.Contains("PauseWindow", s.screen());
            Assert.Equal(z, car.position.z);
            s.run("press Escape", "hold UpArrow 60");
            Assert.DoesNotContain("PauseWindow", s.screen());
            Assert.True(car.position.z > z);
            s.run("press R", "wait 1");
            // R puts the car back at z 0, compared to three places.
            Assert.Equal(0f, car.position.z, 3);
            s.run("hold UpArrow 60");
            float fz = car.position.z;
            // Dropping the car to y -4.1 counts as falling into the water.
            moveCar(-4.1f, fz);
            s.run("wait 1");
            // After the fall the car is back at the start and a splash appears within 1 of where
            // it fell.
            Assert.Equal(new Vector3(0f, 0.5f, 0f), car.position);
            Assert.InRange(Object.FindObjectOfType<WaterSplash>().transform.position.z, fz, fz + 1f);
            // Escape opens the pause window, and Backspace there leaves to the level grid.
            s.run("press Escape", "press Backspace", "wait 1");
            Assert.StartsWith("screens: LevelsGrid", s.screen());
        }
    }

    [Fact]
    public void brakeStopsCarBeforeItReversesAndFallOffRoadSidePutsItBackAtLastRestorePoint()
    {
        using (Session s = new Session())
        {
            s.run(toLevelOne);
            s.run("hold UpArrow 120", "down DownArrow");
            int frames = 1;
            // z starts at -1, so the loop runs at least once and stops on the first frame the car
            // no longer moves forward; the count must lie between 120 and 240.
            for (float z = -1f; car.position.z > z; frames++) { z = car.position.z; s.run("frames 1"); }
            Assert.InRange(frames, 120, 240);
            Assert.Contains(", 0 km/h", s.screen());
            s.run("up DownArrow");
            List<Vector3> path = new List<Vector3>();
            // A long roll with no input, each position recorded so the reset spot can be found
            // among them.
            for (int i = 0; i < 62 * 60; i++) { s.run("frames 1"); path.Add(car.position); }
            s.run("down UpArrow", "down LeftArrow");
            // Gas plus left runs the car off the road side until it drops below y -4.
            while (car.position.y > -4f) { s.run("frames 1"); path.Add(car.position); }
            s.run("up LeftArrow", "up UpArrow", "wait 1");
            // The car comes back to a position it passed on the way, at road height 0.5.
            Assert.Contains(car.position, path);
            Assert.Equal(0.5f, car.position.y);
        }
    }

    [Fact]
    public void threeStarFinishFromSeatCameraGivesGoldWheelAndCup()
    {
        using (Session s = new Session())
        {
            // The last wait is dropped so C can switch cameras during the start.
            s.run(toLevelOne.Take(8).ToArray());
            s.run("wait 1", "press C", "wait 3", "mouse 0 0", "down Mouse0", "mouse 200 0", "frames 2", "up Mouse0");
            // A camera change during the start's swing leaves the mouse drag turning the camera rig.
            Assert.Equal(40f, GameObject.Find("CameraRig").transform.eulerAngles.y, 1);
            s.run("hold UpArrow 600", "wait 1");
            Assert.Equal("seat", Globals.playerCam);
            // The seat camera finish is saved as pit, the case that the rules test rates four
            // stars, giving a cup.
            Assert.Contains("title: GOLD WHEEL!", s.screen());
            Assert.Equal(1, Globals.totalCups);
            Assert.True(Saver.loadUserFromFile().results["LevelFirst"].pit);
        }
    }

    [Fact]
    public void finishCountsOnlyAfterEveryCheckpointOnce()
    {
        using (Session s = new Session())
        {
            s.run(toLevelOne);
            s.run("hold UpArrow 60");
            // Jumping straight to z 75 skips every checkpoint, so the drive over the finish must
            // not win.
            moveCar(0.5f, 75f);
            s.run("hold UpArrow 120");
            Assert.DoesNotContain("WinWindow", s.screen());
            s.run("press R", "wait 1", "hold UpArrow 60");
            // One checkpoint is crossed, backed off and crossed again, then the car jumps to the
            // finish; a repeated crossing must not stand in for the missed ones.
            foreach (float z in new[] { 23.3f, 20f, 23.3f, 75f })
            {
                moveCar(0.5f, z);
                s.run("hold UpArrow 2");
            }
            s.run("hold UpArrow 120");
            Assert.DoesNotContain("WinWindow", s.screen());
            // A full drive after restart passes every checkpoint and does win.
            s.run("press R", "wait 1", "hold UpArrow 600", "wait 1");
            Assert.Contains("WinWindow", s.screen());
        }
    }
}
