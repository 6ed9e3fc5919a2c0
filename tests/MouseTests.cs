/*
 * Plays the game through clicks, pointing, drags and keys: one test goes from the welcome screen
 * through chapters, level list and comic into a level, then uses the pause and win boxes; the
 * other changes paint and options, restarts, checks they were kept, then confirms exit.
 */
using UnityEngine;
using Xunit;

public class MouseTests
{
    [Fact]
    public void clicksLeadFromWelcomeIntoLevelAndThePauseAndWinBoxesAct()
    {
        using (Session s = new Session())
        {
            s.run("wait 6", "point PlayBtn");
            Assert.Contains("pointer on PlayBtn: selected", s.screen());
            s.run("click PlayBtn", "wait 2");
            Assert.StartsWith("screens: Chapters3D", s.screen());
            s.run("click Chapter0", "wait 3", "click LevelItem3D(Clone)", "wait 1", "click ArrowRight", "wait 1", "click ArrowLeft", "wait 1");
            Assert.Equal(1, Globals.cLevel);
            s.run("click Star3D 1", "wait 1");
            Assert.Contains("best: " + Globals.levels[1].times[0], s.screen());
            // A second click on the same star is expected to reset the shown best time to the
            // placeholder.
            s.run("click Star3D 1", "wait 1");
            Assert.Contains("best: Best: -:--.--", s.screen());
            s.run("click LevelItem3D(Clone)", "wait 1", "click LevelItem3DSelected", "wait 1");
            Assert.StartsWith("screens: Comic", s.screen());
            s.run("click Skip", "wait 3");
            Assert.StartsWith("screens: InGameUI", s.screen());
            Assert.Equal(0, Globals.cLevel);
            s.run("hold UpArrow 100", "press Escape", "wait 1", "click RestartBox", "wait 2");
            // The restart box is expected to put the car back near z 0, although the up arrow was
            // held before pausing.
            Assert.InRange(Globals.playerCar.transform.position.z, -1f, 1f);
            // A longer hold of the up arrow ends the level, and NextBox moves on to level index 1.
            s.run("hold UpArrow 700", "wait 2", "click NextBox", "wait 3");
            Assert.Equal(1, Globals.cLevel);
        }
    }

    [Fact]
    public void garageSwatchesAndOptionControlsByMouseAreKeptAndExitConfirmQuits()
    {
        using (Session s = new Session())
        {
            ProgressTests.seed(s, "LevelFirst", "2Turns", "Chain3");
            s.run("pad Pad", "wait 6", "click PlayBtn", "wait 2", "click GarageBtn", "wait 2", "click PaintSwatch(Clone)#3", "wait 1");
            Assert.Contains("Hint: collect leaves to unlock paints", s.screen());
            s.run("click PaintSwatch(Clone)#2", "wait 1", "click Back", "wait 2", "click Back", "wait 2", "click Gear", "wait 2", "click Ghost/Control",
                "point Sounds/Control/Handle", "down Mouse0", "mouse -200 0", "frames 1", "up Mouse0", "click NextPageBtn", "click GasAxis/Control/Right", "click Back", "wait 2");
            s.restart();
            s.run("pad Pad", "wait 6");
            Assert.Equal(1, Saver.loadUserFromFile().color);
            // The click on the ghost control, the leftward drag of the sound handle and the
            // gas-axis Right arrow are expected to survive the restart as 0, 0 and 1.
            Assert.Equal((0f, 1f), (Settings.getValue("ghost"), Settings.getValue("gas_axis")));
            Assert.Equal(0f, Settings.getValue("sounds"));
            s.run("click ExitBtn", "wait 1", "click Yes/Control");
            Assert.True(Host.quitRequested);
        }
    }
}
