/*
 * Checks the game's rules by calling Globals and related types directly after a started session,
 * without racing: stars and cups from finish times, level and chapter unlocks, time text and frame
 * conversions, and ghost track conversion. finish sets the current level and records a result with
 * an empty ghost, so each call acts like one completed race. Two tests go back to play: an unlock
 * hint moved by navigation, and drive type and braking set on the car through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RulesTests
{
    static Session started()
    {
        Session s = new Session();
        s.run("wait 6");
        return s;
    }

    /// <summary>
    /// The empty ghost list means only frames and pit go into the result.
    /// </summary>
    static void finish(int level, float frames, bool pit = false)
    {
        Globals.cLevel = level;
        Globals.checkLevelResult(frames, pit, new List<GhostPoint>());
    }

    [Fact]
    public void starsFollowThresholdsAndPitRatesFour()
    {
        using (started())
        {
            Assert.Equal(0, Globals.getLevelStars(0));
            // First finish at 700 frames: oldStars 0, one star, and 700 becomes the level time.
            finish(0, 700);
            Assert.Equal((0, 1, 700f), (Globals.lastRace.oldStars, Globals.lastRace.stars, Globals.getLevelTime()));
            int[] expected = { 0, 1, 1, 2, 2, 3, 3 };
            // Pairs show the limits for level 0: 721 gives 0, up to 720 gives 1, up to 660 gives
            // 2, up to 600 gives 3.
            float[] frames = { 721, 720, 661, 660, 601, 600, 1 };
            for (int i = 0; i < frames.Length; i++) Assert.Equal(expected[i], Globals.getLevelStars(0, frames[i]));
            // Pit at a three-star time rates four.
            Assert.Equal(4, Globals.getLevelStars(0, 600, true));
            // Pit at 650 is only a two-star time, so it stays 2 and the best time becomes 650.
            finish(0, 650, true);
            Assert.Equal((2, 650f), (Globals.getLevelStars(), Globals.getLevelTime()));
            // A slower 690 earns 1 for this run but keeps the level at 2 stars and 650.
            finish(0, 690);
            Assert.Equal((2, 1, 650f, 650f), (Globals.lastRace.oldStars, Globals.lastRace.stars, Globals.lastRace.bestTime, Globals.getLevelTime()));
            finish(0, 590, true);
            // 590 with pit gives 4 stars and a cup, yet totalStars counts 3 for the level.
            Assert.Equal((4, 4, 1, 3), (Globals.lastRace.stars, Globals.getLevelStars(), Globals.totalCups, Globals.totalStars));
            finish(0, 595);
            // A 595 run without pit earns 3, but the level keeps 4 stars and the 590 best.
            Assert.Equal((3, 4, 590f), (Globals.lastRace.stars, Globals.getLevelStars(), Globals.getLevelTime()));
        }
    }

    [Fact]
    public void levelsOpenByBossBlocksIslandChainsAndChapterStars()
    {
        using (started())
        {
            // Level 0 and level 24 are open at the start; 1, 3 and 25 are not.
            Assert.True(Globals.getLevelAvailability(0));
            Assert.False(Globals.getLevelAvailability(1));
            Assert.False(Globals.getLevelAvailability(3));
            Assert.True(Globals.getLevelAvailability(24));
            Assert.False(Globals.getLevelAvailability(25));

            finish(0, 700);
            Assert.True(Globals.getLevelAvailability(1) && Globals.getLevelAvailability(2));
            Assert.False(Globals.getLevelAvailability(3));
            // Levels 1 and 2 finished at 800 frames still open level 3, which needs both.
            finish(1, 800); finish(2, 800);
            Assert.True(Globals.getLevelAvailability(3));
            Assert.False(Globals.getLevelAvailability(4));
            finish(3, 1);
            Assert.True(Globals.getLevelAvailability(4));

            finish(24, 1);
            Assert.True(Globals.getLevelAvailability(25));
            Assert.False(Globals.getLevelAvailability(26));

            // Chapter 1 asks for 21 stars, and nine are counted so far, leaving 12.
            Assert.Equal(21 - 9, Globals.getChapterUnlockStars(1));
            Assert.False(Globals.getLevelAvailability(12));
            // One-frame finishes on levels 4 to 7 bring chapter 0 to 21 stars, which opens level
            // 12.
            for (int i = 4; i < 8; i++) finish(i, 1);
            Assert.Equal(21, Globals.getChapterStars(0));
            Assert.Equal(0, Globals.getChapterUnlockStars(0));
            Assert.True(Globals.getChapterUnlockStars(1) <= 0 && Globals.getLevelAvailability(12));
            Assert.True(Globals.dv);
            Assert.Equal(999, Globals.getChapterUnlockStars(2));
            Assert.Equal(999, Globals.getChapterUnlockStars(3));
        }
    }

    [Fact]
    public void timesConvertBetweenTextAndFrames()
    {
        using (started())
        {
            // 12 s at 60 frames a second is 720, and 1:02.50 is 62.5 × 60 = 3750.
            Assert.Equal(720, Globals.timeToFrames("0:12.00"));
            Assert.Equal(3750, Globals.timeToFrames("1:02.50"));
            Assert.Equal(-1, Globals.timeToFrames("-:--"));
            // 10.55 × 60 = 633, compared to two places.
            Assert.Equal(633f, Globals.ftimeToFrames("0:10.55"), 2);
            Assert.Equal(-1f, Globals.ftimeToFrames("-:--"));
            // 725 / 60 = 12.083 shows as 0:12.08, and 3761 / 60 = 62.683 as 1:02.68.
            Assert.Equal("0:12.08", Globals.framesToTime(725));
            Assert.Equal("1:02.68", Globals.framesToTime(3761));
            Assert.Equal("-:--.--", Globals.framesToTime(-1));
            Assert.Equal("-:--.--", Globals.framesToTime(ConstStorage.VERY_BIG_TIME));
            // 600.5 / 60 = 10.008 with three decimals.
            Assert.Equal("0:10.008", Globals.fframesToTime(600.5f));
            Assert.Equal("0:13.000", Globals.fframesToTime(12.9996f * 60));
            // 12.9996 s and 59.9998 s round up, and the second carries into a whole minute,
            // 1:00.000.
            Assert.Equal("1:00.000", Globals.fframesToTime(3599.99f));
            Assert.Equal("-:--.--", Globals.fframesToTime(ConstStorage.VERY_BIG_TIME));
            Assert.Equal("-:--.--", Globals.fframesToTime(LevelData.EMPTY_TIME));
            // The array holds minutes, seconds and hundredths: 3761 frames give 1, 2, 68.
            Assert.Equal(new[] { 1, 2, 68 }, Globals.framesToTimeArray(3761));
            Assert.Equal(new[] { 0, 0, 0 }, Globals.framesToTimeArray(ConstStorage.VERY_BIG_TIME));
        }
    }

    [Fact]
    public void ghostTrackSurvivesFloatsAndText()
    {
        using (started())
        {
            // Every value is exact in binary, so the round trips below can compare for equality.
            List<GhostPoint> track = new List<GhostPoint> {
                new GhostPoint { x = 1.25f, y = 0.5f, z = -3.75f, ry = 90f },
                new GhostPoint { x = 2.5f, y = 0.75f, z = 10.25f, ry = 180.5f },
            };
            Assert.Equal(track, GhostTrack.toObj(GhostTrack.toFlt(track)));

            Ghost ghost = GameObject.Find("Ghost").GetComponent<Ghost>();
            ghost.setDataFromStr(string.Join(",", GhostTrack.toStr(track)));
            // Step 1 shows the second point's position and turn.
            ghost.setStep(1, Vector3.zero);
            Assert.True(ghost.gameObject.activeSelf);
            Assert.Equal(new Vector3(2.5f, 0.75f, 10.25f), ghost.transform.position);
            Assert.Equal(180.5f, ghost.transform.eulerAngles.y, 3);
            // Step 2 lies past the last point, so the ghost is hidden.
            ghost.setStep(2, Vector3.zero);
            Assert.False(ghost.gameObject.activeSelf);
        }
    }

    [Fact]
    public void navigateLeavesUnlockHintToHide()
    {
        using (Session s = started())
        {
            Globals.game.gui.showUnlockHint(0);
            s.run("wait 1", "press RightArrow", "wait 3");
            // After the move the hint ends at anchored y -38.
            Assert.Equal(-38f, Globals.game.gui.unlockHint.GetComponent<RectTransform>().anchoredPosition.y, 2);
        }
    }

    [Fact]
    public void fourWheelDriveMovesAndFootBrakeReachesRearWheels()
    {
        using (Session s = started())
        {
            s.run("press Return", "wait 1", "press Return", "wait 2", "press Return", "wait 2", "press Escape", "wait 3");
            CarController car = Globals.playerCar;
            // The drive type is private, so it is set through reflection.
            typeof(CarController).GetField("m_CarDriveType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(car, CarDriveType.FourWheelDrive);
            float z = car.transform.position.z;
            s.run("hold UpArrow 60");
            Assert.True(car.transform.position.z > z + 0.5f);
            // A speed of 100 is given to the private speed field before braking.
            typeof(CarController).GetField("speedForSound", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(car, 100f);
            s.run("hold DownArrow 2");
            WheelCollider[] wheels = car.GetComponentsInChildren<WheelCollider>();
            // Wheel 2 gets brake torque, and wheel 3 gets the same torque as wheel 0.
            Assert.True(wheels[2].brakeTorque > 0f && wheels[3].brakeTorque == wheels[0].brakeTorque);
        }
    }
}
