/*
 * Drives the 2D menus by session commands after recording level results straight into Globals,
 * then checks the cab animation, chapter lists, level panel, grid paging, credits tallies, the
 * settings toggle and level start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Menu2DTests
{
    static GameObject find(string name) { return GameObject.Find(name); }

    static float x(string name) { return ((RectTransform)find(name).transform).anchoredPosition.x; }

    /// <summary>
    /// Sets the current level before reporting, since checkLevelResult is given no level of its
    /// own; the ghost path is always empty.
    /// </summary>
    static void finish(int level, float frames, bool pit)
    {
        Globals.cLevel = level;
        Globals.checkLevelResult(frames, pit, new List<GhostPoint>());
    }

    /// <summary>
    /// Describes toggles LevelToggle1 to count as the toggle graphic's sprite name, a colon and the
    /// star sprite names joined by commas, for example gold:full,full,full.
    /// </summary>
    static string[] list(int count)
    {
        return Enumerable.Range(1, count).Select(n => find("LevelToggle" + n).GetComponent<LevelItem>())
            .Select(i => i.tg.targetGraphic.GetComponent<Image>().sprite.name + ":" + string.Join(",", i.stars.Select(s => s.sprite.name))).ToArray();
    }

    /// <summary>
    /// Joins the sprite names of the panel's visible stars, then adds locked when the lock icon is
    /// shown and play when the play button can be pressed.
    /// </summary>
    static string panel()
    {
        LevelPanel p = LevelPanel.single;
        return string.Join(" ", p.stars.Where(s => s.gameObject.activeSelf).Select(s => s.sprite.name)) + (p.lockIcon.activeSelf ? " locked" : "") + (p.playButton.interactable ? " play" : "");
    }

    [Fact]
    public void welcomeCabChapterListPanelPagesCreditsPauseAndPlay()
    {
        using (Session s = new Session())
        {
            s.run("wait 6");
            // Level 0 is finished in 590 frames with pit set, level 1 in 800 frames; the best
            // times expected below are these counts over 60, 9.833 and 13.333 seconds.
            finish(0, 590, true);
            finish(1, 800, false);
            Globals.cLevel = 0;
            // This single try is the CreditsTries: 1 checked later.
            Globals.addTry();
            Assert.DoesNotContain("WelcomeScreen", s.screen());
            s.run("show Menu2D");
            Transform cab = find("Cab").transform, body = find("CabBody").transform;
            float x0 = cab.position.x;
            s.run("wait 15");
            // The cab is expected to move right with its body unmirrored, then further on to have
            // its body flipped by an x scale of -1.
            Assert.InRange(cab.position.x - x0, 1000f, 1100f);
            Assert.Equal(1f, body.localScale.x);
            s.run("wait 16");
            Assert.InRange(cab.position.x, 1900f, 2000f);
            Assert.Equal(-1f, body.localScale.x);

            s.run("click WelcomeButton", "wait 1", "click Chapter1Button", "wait 1");
            Assert.StartsWith("screens: Welcome3D, LevelSelectScreen, LevelPanel\n", s.screen());
            Assert.Equal((-1440f, 0f), (x("Chapter1Panel"), x("LevelSelectScreen")));
            Assert.Equal(new[] { "gold:full,full,full", "normal:full,empty,empty", "normal:empty,empty,empty", "off:empty,empty,empty" }, list(4));
            Assert.Contains("BestTime: Best time:   0:09.833", s.screen());
            Assert.Equal("fullStar fullStar fullStar fullCup play", panel());
            s.run("click LevelToggle2");
            Assert.Contains("BestTime: Best time:   0:13.333", s.screen());
            Assert.Equal("fullStar emptyStar emptyStar play", panel());
            s.run("click LevelToggle6");
            Assert.Contains("BestTime: Stars to unlock: 1", s.screen());
            Assert.Equal("emptyStar emptyStar emptyStar locked", panel());

            s.run("click ArrowRight", "wait 1");
            Assert.Equal(-500f, x("Grid"));
            s.run("click ArrowLeft", "wait 1");
            Assert.Equal(0f, x("Grid"));
            // A 300-pixel drag to the left pages the grid the same way ArrowRight does.
            s.run("mouse 1000 500", "down Mouse0", "mouse 700 500", "frames 1", "up Mouse0", "wait 1");
            Assert.Equal(-500f, x("Grid"));

            s.run("click CreditsButton", "wait 1");
            string credits = s.screen();
            Assert.StartsWith("screens: Welcome3D, LevelSelectScreen, Credits\n", credits);
            // Four stars are the three of level 0 plus the one of level 1, and the single cup is
            // the one shown as fullCup on level 0's panel.
            Assert.Contains("CreditsStars: 4/90\n  CreditsTries: 1\n  CreditsCups: 1/30\n", credits);
            Assert.DoesNotContain("AuthorsText", credits);
            s.run("click CreditsNextButton", "wait 1");
            Assert.Contains("AuthorsText: Authors", s.screen());
            Assert.Equal(0f, find("Results").GetComponent<CanvasGroup>().alpha);
            s.run("click CreditsCloseButton");

            s.run("show PauseMenu2D", "click SettingsButton");
            Assert.NotNull(find("SettingsPanel"));
            s.run("click SettingsButton");
            Assert.Null(find("SettingsPanel"));

            s.run("click LevelToggle2", "click PlayButton", "wait 3");
            Assert.StartsWith("screens: InGameUI\n", s.screen());
            Assert.Contains("bestTime: Best: 0:13.333", s.screen());
        }
    }

    [Fact]
    public void chapterTwoListShowsAndPicksItsOwnLevels()
    {
        using (Session s = new Session())
        {
            s.run("wait 6");
            finish(0, 590, false);
            Globals.cLevel = 0;
            s.run("show Menu2D", "click WelcomeButton", "wait 1", "click Chapter2Button", "wait 1");
            Assert.Equal(new[] { "off:empty,empty,empty", "off:empty,empty,empty" }, list(2));
            // Picking toggle 2 and then toggle 1 leaves the first item chosen, which in chapter
            // two is level index 12, not 0.
            s.run("click LevelToggle2", "click LevelToggle1");
            Assert.Equal(12, Globals.cLevel);
            Assert.Contains("BestTime: Stars to unlock: 21", s.screen());
        }
    }
}
