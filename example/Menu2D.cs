/*
 * Builds the 2D menu screens in code as one RectTransform tree under a Menu2D root sized 1920 by
 * 1080, then runs SceneFiller.fill on that root and switches the whole tree off. It finds the
 * scene's Game and DemoModeSwitcher with FindObjectOfType and copes with a missing Game. GuiNew
 * and Gui sit on the same object and share the logo, welcome and level-select references. Every
 * button comes from wire and button, which add the named handler first. custom or simple then
 * append the onClick of a click-sound component, so that listener runs after the handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The 2D menu screens of the main scene as the engine's scene holds them: switched off behind the 3D menu,
/// each button and toggle wired to the handler it names. GuiNew is the switcher; Gui stays beside it for welcomeClick.</summary>
public static class Menu2D
{
    public static void build()
    {
        // Can be null; the inGameUI lookup and the sound and music toggle hand-off both check for
        // that.
        Game game = Object.FindObjectOfType<Game>();
        // No parent is given, so the root keeps the 1920 by 1080 size and sits at the origin;
        // every screen below is placed relative to its centre.
        GameObject root = ui("Menu2D", null, 0, 0, 1920, 1080);
        GameObject guiGo = ui("_Gui", root.transform);
        // The one click clip for the menus, on the object that both GuiNew and Gui use.
        guiGo.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        GuiNew gui = guiGo.AddComponent<GuiNew>();
        Gui oldGui = guiGo.AddComponent<Gui>();
        gui.modeSwitcher = Object.FindObjectOfType<DemoModeSwitcher>();
        // One reference goes to both switchers; it stays null when there is no Game or Game has no
        // gui.
        gui.inGameUI = oldGui.inGameUI = game != null && game.gui != null ? game.gui.inGameUI : null;
        gui.logoScreen = oldGui.logoScreen = ui("LogoScreen2D", root.transform, 0, 0, 1920, 1080);

        // The chapter panels fill the left half, one above the other; level select waits off screen to the right.
        gui.chapter1Panel = (RectTransform)ui("Chapter1Panel", root.transform, -480, 270, 960, 540).transform;
        gui.chapter2Panel = (RectTransform)ui("Chapter2Panel", root.transform, -480, -270, 960, 540).transform;
        // custom adds the tinting component after the chapter handler, so the handler runs first
        // on each click.
        custom(button("Chapter1Button", gui.chapter1Panel, gui.Chapter1Click, 0, 0, "Chapter 1"));
        custom(button("Chapter2Button", gui.chapter2Panel, gui.Chapter2Click, 0, 0, "Chapter 2"));

        // The welcome panel lies over the chapters; its cab drives across it.
        GameObject welcomeGo = ui("WelcomeScreen", root.transform, 0, 0, 1920, 1080);
        gui.welcomeScreen = oldGui.welcomeScreen = welcomeGo;
        Welcome welcome = welcomeGo.AddComponent<Welcome>();
        // The cab sits 300 below the welcome screen's centre; its body holds both wheels, so
        // moving cabGO carries them along.
        welcome.cabGO = ui("Cab", welcomeGo.transform, 0, -300, 200, 100);
        welcome.cabBody = ui("CabBody", welcome.cabGO.transform, 0, 0, 200, 100);
        // The wheels sit 60 to either side of the body's centre and 50 down, the front one at +60.
        welcome.whF = ui("WheelFront", welcome.cabBody.transform, 60, -50, 40, 40).transform;
        welcome.whB = ui("WheelBack", welcome.cabBody.transform, -60, -50, 40, 40).transform;
        // The welcome button calls the old Gui's handler, not GuiNew's.
        custom(button("WelcomeButton", welcomeGo.transform, oldGui.welcomeClick, 0, 0, "Play"));

        // Centred at x 960 with width 1920, the screen spans x 0 to 1920 from the root's centre,
        // so its left half covers the root's right half.
        GameObject screenGo = ui("LevelSelectScreen", root.transform, 960, 0, 1920, 1080);
        gui.levelSelectScreen = oldGui.levelSelectScreen = screenGo;
        LevelSelectScreen screen = screenGo.AddComponent<LevelSelectScreen>();
        screen.chapter2Color = ui("Chapter2Color", screenGo.transform, 0, 0, 1920, 1080);
        // At x -900, y 500, the Back button lies near the screen's top-left corner.
        simple(button("BackButton", screenGo.transform, gui.backSignal, -900, 500, "Back"));

        // The panel of the chosen level.
        screen.levelPanel = ui("LevelPanel", screenGo.transform, -480, 0, 600, 800);
        LevelPanel panel = screen.levelPanel.AddComponent<LevelPanel>();
        panel.icon = image("LevelIcon", screen.levelPanel.transform, 0, 200);
        panel.lockIcon = ui("Lock", screen.levelPanel.transform, 0, 200);
        panel.stars = new Image[4];
        // With i from 0 to 3, x = -50 + 50i gives -50, 0, 50 for Star1..Star3 and 100 for the Cup
        // at index 3.
        for (int i = 0; i < 4; i++) panel.stars[i] = image(i == 3 ? "Cup" : "Star" + (i + 1), screen.levelPanel.transform, -50 + 50 * i, 50);
        panel.bestTime = text("BestTime", screen.levelPanel.transform, "", 0, -50);
        // Play starts the chosen level through the game, and the 2D menu goes off again behind the race.
        panel.playButton = simple(button("PlayButton", screen.levelPanel.transform, () => { Globals.game.startLevel(); root.SetActive(false); }, 0, -250, "Play"));

        // The level list: pages 500 wide of four LevelItem toggles, one chapter of twelve.
        GameObject listGo = ui("LevelList", screenGo.transform, 400, 0, 500, 800);
        screen.levelsGrid = listGo;
        LevelSelect list = listGo.AddComponent<LevelSelect>();
        ToggleGroup group = listGo.AddComponent<ToggleGroup>();
        list.arrowLeft = simple(button("ArrowLeft", listGo.transform, list.prevPage, -300, 0, "<")).gameObject;
        list.arrowRight = simple(button("ArrowRight", listGo.transform, list.nextPage, 300, 0, ">")).gameObject;
        list.grid = (RectTransform)ui("Grid", listGo.transform, 0, 0, 1500, 800).transform;
        for (int p = 0; p < 3; p++)
        {
            // Page p is centred at x 500p inside Grid: 0, 500 and 1000.
            GameObject page = ui("ListPage" + (p + 1), list.grid, 500 * p, 0, 500, 800);
            for (int k = 0; k < 4; k++)
            {
                // n numbers the toggles 1..12 across pages; page 1, slot 2 gives 4·1 + 2 + 1 = 7.
                int n = 4 * p + k + 1;
                // Slots 0..3 form a 2 by 2 block: (-100, 150), (100, 150), (-100, -150), (100,
                // -150).
                GameObject itemGo = ui("LevelToggle" + n, page.transform, k % 2 == 0 ? -100 : 100, k < 2 ? 150 : -150, 180, 180);
                Toggle tg = itemGo.AddComponent<Toggle>();
                tg.targetGraphic = itemGo.AddComponent<Image>();
                // All twelve toggles share one ToggleGroup, so turning one on turns the others
                // off.
                tg.group = group;
                LevelItem item = itemGo.AddComponent<LevelItem>();
                item.tg = tg;
                item.cap = text("Cap", itemGo.transform, n.ToString(), 0, 0);
                item.stars = new Image[3];
                for (int s = 0; s < 3; s++) item.stars[s] = image("Star" + (s + 1), itemGo.transform, -50 + 50 * s, -60);
                // The value is ignored, so onClick runs on every change, on or off; choosing
                // another level therefore calls it for the item switched off as well as for the
                // one switched on.
                tg.onValueChanged.AddListener(on => item.onClick());
                list.items.Add(item);
            }
        }

        // Credits: the totals, then the authors page.
        screen.credits = ui("Credits", screenGo.transform, 0, 0, 1920, 1080);
        Credits credits = screen.credits.AddComponent<Credits>();
        credits.results = ui("Results", screen.credits.transform, 0, 0, 1920, 1080).AddComponent<CanvasGroup>();
        credits.title = text("CreditsTitle", credits.results.transform, "", 0, 200);
        credits.stars = text("CreditsStars", credits.results.transform, "", 0, 100);
        credits.tries = text("CreditsTries", credits.results.transform, "", 0, 0);
        credits.cups = text("CreditsCups", credits.results.transform, "", 0, -100);
        credits.authors = ui("Authors", screen.credits.transform, 0, 0, 1920, 1080).AddComponent<CanvasGroup>();
        text("AuthorsText", credits.authors.transform, "Authors", 0, 0);
        // Next steps Credits from the totals to the authors page; Close goes through the
        // level-select screen's own hider.
        simple(button("CreditsNextButton", screen.credits.transform, credits.next, 600, -400, "Next"));
        simple(button("CreditsCloseButton", screen.credits.transform, screen.hideCredits, 800, 400, "Close"));
        // Credits starts hidden; the Credits button opens it through GuiNew.
        screen.credits.SetActive(false);
        simple(button("CreditsButton", screenGo.transform, gui.showCredits, 800, 500, "Credits"));
        GameObject hint = ui("CreditsHint", screenGo.transform, 0, 0, 400, 60);
        text("CreditsHintTitle", hint.transform, "Credits", 0, 0);
        text("CreditsHintText", hint.transform, "Totals and authors", 0, -30);
        // The hint has no Image yet, so wire adds one and makes the whole hint clickable; the
        // handler is bound to the CreditsHint added in the same statement.
        wire(hint, hint.AddComponent<CreditsHint>().toggle);

        // The results window (no script of the game opens it), its stars bursting as they drop in.
        GameObject winGo = ui("WinWindow2D", root.transform, 0, 0, 800, 600);
        winGo.AddComponent<AudioSource>();
        WinWindow win = winGo.AddComponent<WinWindow>();
        win.starsImages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // x = -75 + 50i places the three stars and the cup at -75, -25, 25 and 75.
            win.starsImages[i] = image(i == 3 ? "WinCup" : "WinStar" + (i + 1), winGo.transform, -75 + 50 * i, 100);
            Burst burst = win.starsImages[i].gameObject.AddComponent<Burst>();
            burst.baseImg = image("Piece", win.starsImages[i].transform, 0, 0);
            // Each burst keeps a hidden Piece image under its star.
            burst.baseImg.gameObject.SetActive(false);
        }
        win.title = text("WinTitle", winGo.transform, "", 0, 200);
        win.newBest = text("WinNewBest", winGo.transform, "New best!", 0, 150);
        win.time = text("WinTime", winGo.transform, "", 0, 0);
        win.bestTime = text("WinBestTime", winGo.transform, "", 0, -50);
        win.next = simple(button("WinNextButton", winGo.transform, () => Globals.game.nextLevel(), 200, -250, "Next"));

        // The pause menu, off until shown, with its settings panel of sound and music switches.
        GameObject pauseGo = ui("PauseMenu2D", root.transform, 0, 0, 800, 600);
        PauseMenu pause = pauseGo.AddComponent<PauseMenu>();
        pause.settingsPanel = ui("SettingsPanel", pauseGo.transform, 0, -100, 600, 300);
        // No click handler is passed; these buttons carry only SimpleToggle and a label.
        SimpleToggle sounds = button("SoundsToggle", pause.settingsPanel.transform, null, -100, 0, "Sounds").gameObject.AddComponent<SimpleToggle>();
        SimpleToggle music = button("MusicToggle", pause.settingsPanel.transform, null, 100, 0, "Music").gameObject.AddComponent<SimpleToggle>();
        // The toggles go to Game only when one was found.
        if (game != null) { game.soundsToggle = sounds; game.musicToggle = music; }
        // A null label means no text child, so this button shows only its Image.
        pause.settBtn = simple(button("SettingsButton", pauseGo.transform, pause.toggleSettings, 300, 250, null));
        pauseGo.SetActive(false);

        // The touch pedal: it dips while pressed (pointer down and up, which no click stands for).
        image("TouchGas", root.transform, 800, -400).gameObject.AddComponent<TouchButton>();

        // fill runs on the finished tree while it is still active; only then is it switched off.
        SceneFiller.fill(root);
        root.SetActive(false);
    }

    static GameObject ui(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        // A GameObject created with a RectTransform type has the RectTransform in place of a plain
        // Transform, which makes the cast below valid.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // With false, the new object keeps its own local values, so the anchored position and size
        // set next are relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        // With the defaults, a call with only a name and parent gives a 100 by 100 rect at the
        // parent's centre.
        rt.sizeDelta = new Vector2(w, h);
        return go;
    }

    static Image image(string name, Transform parent, float x, float y)
    {
        // Every image is a 40 by 40 square.
        return ui(name, parent, x, y, 40, 40).AddComponent<Image>();
    }

    static Text text(string name, Transform parent, string s, float x, float y)
    {
        // Every text box is 400 by 40, whatever its string.
        Text t = ui(name, parent, x, y, 400, 40).AddComponent<Text>();
        t.text = s;
        return t;
    }

    /// <summary>An image that is a button calling the handler on click.</summary>
    static Button wire(GameObject go, UnityAction handler)
    {
        Button b = go.AddComponent<Button>();
        // An Image already on the object is reused as the button's graphic; a new Image is added
        // only when there is none.
        b.targetGraphic = go.GetComponent<Image>() ?? go.AddComponent<Image>();
        // A null handler leaves onClick empty, for callers that add their own behaviour later.
        if (handler != null) b.onClick.AddListener(handler);
        return b;
    }

    static Button button(string name, Transform parent, UnityAction handler, float x, float y, string label)
    {
        // Buttons are 200 by 80; their label, if any, is a centred child named after the button
        // with Text appended.
        Button b = wire(ui(name, parent, x, y, 200, 80), handler);
        if (label != null) text(name + "Text", b.transform, label, 0, 0);
        return b;
    }

    /// <summary>Adds the tinting CustomButton, its click sound wired.</summary>
    static Button custom(Button b)
    {
        CustomButton c = b.gameObject.AddComponent<CustomButton>();
        c.image = b.image;
        // Passing true finds the label even on an inactive child; a button with no label gets null
        // here.
        c.orText = b.GetComponentInChildren<Text>(true);
        // This listener is appended after the handler that wire added.
        b.onClick.AddListener(c.onClick);
        return b;
    }

    /// <summary>Adds the cursor-changing SimpleButton, its click sound wired.</summary>
    static Button simple(Button b)
    {
        // The SimpleButton is created and its onClick is appended in the same step, after any
        // handler wire added.
        b.onClick.AddListener(b.gameObject.AddComponent<SimpleButton>().onClick);
        return b;
    }
}
