/*
 * Drives the game's 3D main menu and links it to the in-game overlay. Mouse clicks are resolved by
 * raycasts from three cameras, while keyboard and gamepad input arrive through spaceSignal,
 * backSignal and navigate. The menu is a set of screens numbered 0 to 5 (welcome, chapters, level
 * grid, settings, garage, island grid) held in currentScreen. Each camTweenTo method records the
 * previous screen, sets the new one and lerps the menu camera there, after which appearObjects
 * pops in that screen's arrows and buttons. The static comicMode and splashMode flags gate every
 * input handler, and keyMode picks keyboard or mouse highlighting in the child windows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;

public class Gui3D : MonoBehaviour
{
    /// <summary>
    /// Read together with Inputs.gamepadEnabled: menuUI is shown only when both are true and no
    /// level is running.
    /// </summary>
    public static bool haveGamepad;
    public static bool touchMode;
    /// <summary>
    /// While true, Update, spaceSignal, backSignal and navigate all return at once, so the comic
    /// gets no menu input.
    /// </summary>
    public static bool comicMode;

    /// <summary>
    /// Starts true so that input is ignored until onHideSplash clears it; showWin also raises it
    /// for a moment.
    /// </summary>
    public static bool splashMode = true;

    public LevelsGrid3D levelsGrid;
    public LevelsGrid3D levelsGridIsle;
    public Welcome3D welcome;
    public Chapters3D chapters;

    public Camera cam;
    public Camera cam3DCanv;
    public Camera cam3D2Canv;
    public Transform camPivot;

    /// <summary>
    /// Indexed directly by appearObjects at 1, 2 and 3, so the array needs at least four entries;
    /// onUpdateAppTween scales only the active ones.
    /// </summary>
    public Transform[] arrows;
    public Transform gear;
    
    public GameObject gui3D;
    public GameObject settingsMenu;
    public GameObject pauseMenu;
    public GameObject winBox;
    public GameObject confirmBox;

    public GameObject garageBtn;
    public GameObject isleBtn;
    public Garage garage;
    public Transform fakeShads;
    public GameObject links;
    public GameObject creditsBtn;

    /// <summary>
    /// 0 welcome, 1 chapters, 2 level grid, 3 settings, 4 garage, 5 island grid; in this class only
    /// the camTweenTo methods write it, and each first copies the old value into prevScreen.
    /// </summary>
    int currentScreen;
    int prevScreen;
    AudioSource asc;

    public ComicContent comic;
    public GameObject logoScreen;

    public GameObject menuUI;
    public GameObject unlockHint;
    public GameObject inGameUI;
    public CarController cc;

    public LayerMask castMask; //for minibox canvas

    public Transform title;
    public Text rank;
    /// <summary>
    /// Title bob state: tpos is reused each frame with only its y replaced, torigY keeps the
    /// resting height taken in Start, and phase advances on the welcome screen.
    /// </summary>
    Vector3 tpos;
    float torigY;
    float phase = 0;
    
    InGameUI inGameUIScript;
    WindowSettings windowSettings;
    WindowSettings windowSettingsInG;
    WindowSettings windowConfirm;
    RectTransform unlockHintRT;

    /// <summary>
    /// Debounce for navigate: it is set on each accepted move and cleared by releaseWait 0.4 s
    /// later, so a held stick steps roughly once per 0.4 s.
    /// </summary>
    bool wait;

    /// <summary>
    /// True when the last input was a key or stick, so the windows show a highlighted selection; a
    /// mouse press switches to mouse mode and most other keys switch back.
    /// </summary>
    public static bool keyMode = true;

    /// <summary>
    /// Added along z to the welcome and chapter camera targets: the chapters pose ends at z = -30
    /// and the welcome pose at -20.75 - 30 = -50.75.
    /// </summary>
    float offz = 30;

    /// <summary>
    /// Reference point for the demo car on the welcome screen; moveToWelcome lifts the car 0.15
    /// above it and drops the fake shadow 0.035 below it.
    /// </summary>
    Vector3 welcomeCarPos = new Vector3(-46.64f, 0.031f, -44.62f);

    /// <summary>
    /// Swaps the menu for the in-game overlay: gui3D and menuUI go off, and the overlay is
    /// activated and told it is shown before the tween check below.
    /// </summary>
    public void showInGameUI()
    {
        gui3D.SetActive(false);
        menuUI.SetActive(false);
        inGameUI.SetActive(true);
        inGameUIScript.onShow();
        // If a camera move is still running when a level starts, it is snapped to its end pose (v
        // = 1) and the grids skip their reveal animation, so no menu motion carries on behind the
        // in-game UI. This is checked before hideObjects cancels the tween.
        if (LeanTween.isTweening(gameObject))
        {
            onUpdateTween(1.0f);
            levelsGrid.rudeShowOffSkiping();
            levelsGridIsle.rudeShowOffSkiping();
        }
        // Cancels whatever tween is left on this object, including the appear pop, and hides the
        // arrows and the garage and island buttons.
        hideObjects();
        rank.gameObject.SetActive(false);
        unlockHint.SetActive(false);
    }

    /// <summary>
    /// Type 0 sets the paint message and type 1 the mod message; any other value keeps the previous
    /// text. Calling again while the hint is shown restarts both the slide and the 3 s hide timer.
    /// </summary>
    public void showUnlockHint(int type = 0)
    {
        Text t = unlockHint.GetComponentInChildren<Text>();
        if (type == 0)
            t.text = "collect leaves to unlock paints";
        if (type == 1)
            t.text = "complete chapters to unlock mods";

        CancelInvoke("hideUnlockHint");
        unlockHintRT = unlockHint.GetComponent<RectTransform>();
        unlockHint.SetActive(true);
        unlockHintRT.anchoredPosition = new Vector2(0, -38);
        LeanTween.cancel(unlockHint);
        // Slides up from y = -38 to 0 in 0.3 s; estimated time makes the tween run on real time,
        // so it still moves while Time.timeScale is 0.
        LeanTween.value(unlockHint, -38f, 0, 0.3f).setOnUpdate(onUpdateHintTween).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);

        // Queued after the CancelInvoke above, so only the newest request schedules the hide.
        Invoke("hideUnlockHint", 3);
    }

    void onUpdateHintTween(float v)
    {
        unlockHintRT.anchoredPosition = new Vector2(0, v);
    }

    /// <summary>
    /// Snaps the hint to its shown position and slides it back to -38; the object itself is left
    /// active.
    /// </summary>
    public void hideUnlockHint()
    {
        unlockHintRT = unlockHint.GetComponent<RectTransform>();
        unlockHintRT.anchoredPosition = new Vector2(0, 0);
        LeanTween.cancel(unlockHint);
        LeanTween.value(unlockHint, 0, -38, 0.3f).setOnUpdate(onUpdateHintTween).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
    }

    /// <summary>
    /// Runs when driving begins: the key hints go away and hideTop gets false, where hideWin passes
    /// true.
    /// </summary>
    public void onCarStart()
    {
        inGameUIScript.hideKeyHints();

        inGameUIScript.hideTop(false);
    }

    /// <summary>
    /// Blocks menu input through comicMode and hides the menu objects; comicModeOff only clears the
    /// flag and brings nothing hidden here back.
    /// </summary>
    public void comicModeOn()
    {
        comicMode = true;
        menuUI.SetActive(false);
        hideObjects();
        rank.gameObject.SetActive(false);
    }

    public void comicModeOff()
    {
        comicMode = false;
    }

    public void hideWindows()
    {
        hideWin();
        hidePause();
    }

   /// <summary>
   /// Settings are written only when save is true; the start-button resume in spaceSignal passes
   /// false, while togglePauseMenu, backSignal and the click handlers pass true.
   /// </summary>
   public void hidePause(bool save = false)
    {
        pauseMenu.SetActive(false);
        inGameUIScript.hideKeyHintsBottom();
        if (save)
            Settings.save();
    }

    public void showCredits()
    {
    }

    /// <summary>
    /// Ends the splash: the input handlers start responding, the welcome items animate in and the
    /// demo car is put at its welcome pose.
    /// </summary>
    public void onHideSplash()
    {
        splashMode = false;
        welcome.showOff();
        moveToWelcome();
    }

    /// <summary>
    /// Rebuilds the menu after a level. Only the grid matching the finished level's type is
    /// re-formed, type 0 being the main grid and any other type the island grid, and it gets
    /// selectInd(-1). currentScreen is left as it was, so appearObjects shows that screen's items.
    /// </summary>
    public void exitToMenuFromGame()
    {
        gui3D.SetActive(true);

        if(haveGamepad && Inputs.gamepadEnabled)
            menuUI.SetActive(true);

        chapters.form();
        if (Globals.currentLevel.type == 0)
        {
            levelsGrid.form();
            levelsGrid.selectInd(-1);
        }
        else
        {
            levelsGridIsle.form();
            levelsGridIsle.selectInd(-1);
        }
        // The overlay goes off before appearObjects, which returns early while inGameUI is active.
        inGameUIScript.onHide();
        inGameUI.SetActive(false);
        unlockHint.SetActive(false);
        appearObjects();
        moveToWelcome();
    }

    /// <summary>
    /// menuUI is shown only when a gamepad is present, gamepad input is enabled and no level is
    /// running.
    /// </summary>
    public void setGamepadUsing()
    {
        if(Inputs.gamepadEnabled && haveGamepad && !inGameUI.activeSelf)
            menuUI.SetActive(true);
        else
            menuUI.SetActive(false);

        inGameUIScript.setGamepadUsing();
    }

    public void showWin()
    {
        Debug.Log("Gui3D Show Win");
        // Input waits until winShown, so a held button does not skip the win box.
        splashMode = true;
        // showKeyHintsBottom gets true here and false from togglePauseMenu, so the win box and the
        // pause menu set up the bottom hints differently.
        inGameUIScript.showKeyHintsBottom(true);
        inGameUIScript.updateBestTime();
        winBox.SetActive(true);
        winBox.GetComponent<WinWindow3D>().updateContent();
        Invoke("winShown", 1.0f);
    }

    void winShown()
    {
        splashMode = false;
    }

    /// <summary>
    /// Runs fully even with the win box already closed, since only the deactivation is guarded;
    /// hideWindows and the exit paths rely on calling it unconditionally.
    /// </summary>
    public void hideWin()
    {
        if (winBox.activeSelf)
        {
            winBox.SetActive(false);
        }
        inGameUIScript.hideKeyHintsBottom();
        inGameUIScript.hideHintTop();

        inGameUIScript.hideTop(true);
    }

    public void showKeyHints()
    {
        inGameUIScript.showKeyHints();
    }

    public void showHintUp(int v)
    {
        inGameUIScript.showHintTop(v);
    }

    public void showTop()
    {
        inGameUIScript.showTop();
    }

    /// <summary>
    /// Confirm key or gamepad button. In a level with the win box up it loads the next level,
    /// except for the level whose type is 1 and ind is 3, where the box stays. With the pause menu
    /// up, the start button resumes and any other confirm activates the highlighted item. Outside a
    /// level it goes to forward and always clicks.
    /// </summary>
    public void spaceSignal(bool joystickStartBtn = false)
    {
        if( comicMode || splashMode )
        {
            return;
        }

        if (inGameUI.activeSelf)
        {
            if (winBox.activeSelf)
            {
                LevelData ld = Globals.currentLevel;
                if (ld.type != 1 || ld.ind != 3 )
                {
                    Globals.game.nextLevel();
                    hideWin();
                }
            }
            else if (pauseMenu.activeSelf)
            {
                if (joystickStartBtn)
                {
                    hidePause();
                    Globals.game.scene.resume();
                }
                else
                {
                    windowSettingsInG.navigate(0);
                }
            }
            else
            {
                if (joystickStartBtn)
                    togglePauseMenu();
            }
            // Checked after the action above, so whether the click sounds depends on whether that
            // action left time stopped.
            if (Time.timeScale == 0)
            {
                playClick();
            }
        }
        else
        {
            forward();
            playClick();
        }
    }
    

    /// <summary>
    /// Escape toggles pause during play; other back input exits to the menu, saving settings, only
    /// while the win box or pause menu is up. Outside a level it is handled by back with safe
    /// false.
    /// </summary>
    public void backSignal(bool esc = false)
    {
        if (comicMode || splashMode )
        {
            return;
        }

        if (inGameUI.activeSelf)
        {
            if (esc)
            {
                togglePauseMenu();
            }
            else if (winBox.activeSelf || pauseMenu.activeSelf)
            {
                Globals.game.exitToMenu();
                hidePause(true);
                hideWin();
            }
        }
        else
        {
            back();
        }
    }

    /// <summary>
    /// The confirm box takes navigation ahead of any screen. On menu screens dir goes unchanged to
    /// the focused component; in a level only the pause menu accepts it.
    /// </summary>
    public void navigate(int dir)
    {
        if (comicMode || splashMode )
        {
            return;
        }

        if (wait)
            return;
        wait = true;
        // A move made in mouse mode first returns every window to keyboard highlighting.
        if (!keyMode)
        {
            toKeyMode();
        }
            
        CancelInvoke("releaseWait");
        Invoke("releaseWait", 0.4f);

        if (inGameUI.activeSelf)
        {
            if (pauseMenu.activeSelf)
            {
                windowSettingsInG.navigate(dir);
            }
        }
        else
        {
            if (confirmBox.activeSelf)
            {
                windowConfirm.navigate(dir);
                return;
            }

            if (currentScreen == 0)
            {
                welcome.navigate(dir);
            }
            if (currentScreen == 1)
            {
                chapters.navigate(dir);
            }
            if (currentScreen == 2)
            {
                levelsGrid.navigate(dir);
            }
            if (currentScreen == 3)
            {
                windowSettings.navigate(dir);
            }
            if (currentScreen == 4)
            {
                garage.navigate(dir);
            }
            if (currentScreen == 5)
            {
                levelsGridIsle.navigate(dir);
            }
        }
    }

    public void releaseWait()
    {
        wait = false;
    }

    public void updateValues()
    {
        windowSettings.updateValues();
        windowSettingsInG.updateValues();
        windowConfirm.updateValues();
    }

    void playClick()
    {
        // Plays the source's own clip as a one-shot, so quick repeats overlap instead of
        // restarting.
        asc.PlayOneShot(asc.clip);
    }

    /// <summary>
    /// Ignored while the win box is up. Opening pauses the scene before the window's showOff runs;
    /// closing resumes and then saves settings through hidePause(true).
    /// </summary>
    public void togglePauseMenu()
    {
        if(winBox.activeSelf)
        {
            return;
        }
        if (!pauseMenu.activeSelf)
        {
            pauseMenu.SetActive(true);
            Globals.game.scene.pause();
            inGameUIScript.showKeyHintsBottom(false);
            pauseMenu.GetComponent<PauseWindow3D>().showOff();
        }
        else
        {
            Globals.game.scene.resume();
            hidePause(true);
        }
    }

    /// <summary>
    /// Sets the static flag and tells each window and the garage to switch highlight style;
    /// toMouseMode below does the reverse for all of them but the confirm window.
    /// </summary>
    void toKeyMode()
    {
        keyMode = true;
        chapters.keyMode();
        welcome.keyMode();
        windowSettings.keyMode();
        windowSettingsInG.keyMode();
        windowConfirm.keyMode();
        garage.keyMode();
    }

    void toMouseMode()
    {
        keyMode = false;
        chapters.mouseMode();
        welcome.mouseMode();
        windowSettings.mouseMode();
        windowSettingsInG.mouseMode();
        garage.mouseMode();
    }

    /// <summary>
    /// Stick counterpart to the mouse drag in Update. On the welcome screen the values go straight
    /// into the car's tilt fields; in the garage the car also turns 3 degrees per unit of sx on
    /// each call, and the shadow copies the new rotation.
    /// </summary>
    internal void viewStickAction(float sx, float sy)
    {
        if (currentScreen == 0)
        {
            cc.mdx = 1.0f * sx;
            cc.mdy = 1.0f * sy;
            fakeShads.rotation = cc.transform.rotation;
        }
        if (currentScreen == 4)
        {
            cc.transform.Rotate(0, 3 * sx, 0);
            cc.mdy = 2.0f * sx;
            cc.mdx = 1.0f * sy;
            fakeShads.rotation = cc.transform.rotation;
        }
    }

    /// <summary>
    /// Widens the field of view on screens narrower than 3:2: at 4:3 the aspect is 1.333, giving 60
    /// + 24 × 0.167 = 64 degrees, while 16:9 and wider keep 60.
    /// </summary>
    void Start()
    {
        float asp = (float)Screen.width / Screen.height;
        if (asp < 1.5f)
        {
            cam.fieldOfView = 60 + 24 * (1.5f - asp);
        }
        else
            cam.fieldOfView = 60;

        hideArrowsAndButtons();
        // The three windows share the WindowSettings type and are told apart only by the object
        // each sits on.
        windowSettings = settingsMenu.GetComponent<WindowSettings>();
        windowSettingsInG = pauseMenu.GetComponent<WindowSettings>();
        windowConfirm = confirmBox.GetComponent<WindowSettings>();

        asc = gameObject.GetComponent<AudioSource>();
        inGameUIScript = inGameUI.GetComponent<InGameUI>();
        logoScreen.SetActive(true);
        menuUI.SetActive(haveGamepad && Inputs.gamepadEnabled);
        inGameUI.SetActive(false);
        hideObjects();
        // Captures the title's resting height once; Update bobs it around this value.
        tpos = title.localPosition;
        torigY = tpos.y;
        creditsBtn.SetActive(false);
        unlockHint.SetActive(false);

        rank.gameObject.SetActive(false);
        rank.transform.parent.gameObject.SetActive(false);

        // Gives the main grid the island button's component, so Update and forward can check its
        // lock and selection through levelsGrid.
        levelsGrid.isleBtn = isleBtn.GetComponent<Welcome3DItem>();

    }

    /// <summary>
    /// "0" stands for no rank, so the label is hidden instead of showing a zero.
    /// </summary>
    internal void setRank(string str)
    {
        if (str!="0")
        {
            rank.text = "Global rank: " + str;
            rank.gameObject.SetActive(true);
        }
        else
        {
            rank.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles mouse input for the menu and for the in-game boxes, and bobs the title; nothing here
    /// runs while the comic, the splash or the exit confirm is up.
    /// </summary>
    void Update()
    {
        if (comicMode || splashMode || confirmBox.activeSelf)
        {
            return;
        }

        bool mouseDown = Input.GetMouseButtonDown(0);
        bool mouseUp = Input.GetMouseButtonUp(0);

        // Any key other than the three mouse buttons or Escape switches to keyboard highlighting,
        // so Escape alone leaves mouse mode on.
        if (Input.anyKeyDown &&
            !Input.GetMouseButtonDown(0) &&
            !Input.GetMouseButtonDown(1) &&
            !Input.GetMouseButtonDown(2) &&
            !Input.GetKeyDown(KeyCode.Escape) &&
            !keyMode
            )
        {
            toKeyMode();
        }
       
        if (mouseDown)
        {
            if (keyMode)
            {
                toMouseMode();
            }
            
            // First raycast, from the menu camera against all layers: 3D buttons, chapter and
            // level items, page arrows and garage swatches.
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            
            bool r = false;
            string nm;
            string tg;
            if (cam.gameObject.activeSelf && Physics.Raycast(ray, out hit))
            {
                nm = hit.transform.gameObject.name;
                tg = hit.transform.gameObject.tag;

                if (tg == "Button3D")
                {
                    
                    buttonReaction(hit.transform);
                    r = true;
                    if (nm == "PlayBtn")
                    {
                        camTweenToChapters();
                    }
                    if (nm == "SettingsBtn")
                    {
                        camTweenToSettings();
                    }
                    if (nm == "ExitBtn")
                    {
                        showExitConfirm();
                    }
                }
                // Level items react only on the two grid screens; the selection itself happens on
                // release.
                if (tg == "GuiSelectItem")
                {
                    if (currentScreen == 2 || currentScreen == 5)
                    {
                        buttonReaction(hit.transform);
                        r = true;
                    }
                    
                }
                if (tg == "GuiSelectChapter")
                {
                    if (currentScreen == 1)
                    {
                        // The chapter takes focus even when locked; only an available one is
                        // picked and sends the camera to the level grid.
                        Chapter3DItem cio = hit.transform.gameObject.GetComponent<Chapter3DItem>();
                        chapters.forceNavigate(cio.ind);
                        if (cio.available)
                        {
                            buttonReaction(hit.transform);
                            chapters.pickChapter(cio.ind);
                            camTweenToLevels();
                            r = true;
                        }
                        
                    }
                }
                
                if (nm == "ArrowLeft")
                {
                    levelsGrid.pageLeft();
                    r = true;
                }
                if (nm == "ArrowRight")
                {
                    levelsGrid.pageRight();
                    r = true;
                }
                // The length test keeps Substring(0, 11) in range; "PaintSwatch" is 11 characters.
                // A locked swatch only shows the paint hint, while an unlocked one paints the car
                // and stores its index in Garage.confirmedColor.
                if (nm.Length > 10)
                {
                    if (nm.Substring(0, 11) == "PaintSwatch")
                    {
                        PaintSwatchItem psi = hit.transform.gameObject.GetComponent<PaintSwatchItem>();
                        if (!psi.locked)
                        {
                            cc.bodyMods.setColor(psi.color);
                            Garage.confirmedColor = psi.index;
                        }
                        else
                        {
                            Globals.game.gui.showUnlockHint(0);
                        }
                            
                    }
                }
     
                // Same guard for the 9-character prefix "ModSwatch"; an unlocked mod is applied
                // and stored in Garage.confirmedMod.
                if (nm.Length > 8)
                {
                    if (nm.Substring(0, 9) == "ModSwatch")
                    {
                        ModSwatchItem msi = hit.transform.gameObject.GetComponent<ModSwatchItem>();
                        if (!msi.locked)
                        {
                            cc.bodyMods.setMod(msi.index);
                            Garage.confirmedMod = msi.index;
                        }
                        else
                        {
                            Globals.game.gui.showUnlockHint(1);
                        }
                    }
                }
                if (nm == "NextPageBtn")
                {
                    buttonReaction(hit.transform,1);
                    r = true;
                    windowSettings.nextPage();
                }
            }
            else
            {
                // A press that hits nothing on the menu camera clears the grid selection on
                // screens 2 and 5.
                if (currentScreen == 2)
                {
                    levelsGrid.deselect(false);
                }
                if (currentScreen == 5)
                {
                    levelsGridIsle.deselect(false);
                }
            }
            // Second raycast, from the 3D canvas camera: gear, back, garage and island buttons,
            // the island one working only when unlocked.
            ray = cam3DCanv.ScreenPointToRay(Input.mousePosition);
            if (cam3DCanv.gameObject.activeSelf && Physics.Raycast(ray, out hit))
            {
                nm = hit.transform.gameObject.name;
                if (nm == "Gear")
                {
                    camTweenToSettings();
                    r = true;
                }
                if (nm == "Back")
                {
                    buttonReaction(hit.transform);
                    back();
                    r = true;
                }
                if (nm == "GarageBtn")
                {
                    buttonReaction(hit.transform);
                    camTweenToGarage();
                    r = true;
                }
                if (nm == "IslandBtn")
                {
                    if (!levelsGrid.isleBtn.isLocked)
                    {
                        buttonReaction(hit.transform);
                        camTweenToIsle();
                        r = true;
                    }
                }
            }

            // Third raycast, from the in-game canvas camera and limited to castMask; here buttons
            // are nudged with type 1 instead of shrunk.
            ray = cam3D2Canv.ScreenPointToRay(Input.mousePosition);
            if (cam3D2Canv.gameObject.activeSelf && Physics.Raycast(ray, out hit, Mathf.Infinity, castMask))
            {
                nm = hit.transform.gameObject.name;
                tg = hit.transform.gameObject.tag;
                if (tg == "Button3D")
                {

                    buttonReaction(hit.transform,1);
                    r = true;
                }
                if (nm == "NextPageBtn")
                {
                    buttonReaction(hit.transform, 1);
                    r = true;
                    windowSettingsInG.nextPage();
                }
            }
            // Any of the three raycasts can set r, but the click plays once per press.
            if (r)
            {
                playClick();
            }

            // Press position for the welcome drag; pmx also serves as the previous-frame x for the
            // garage turn.
            mdx = Input.mousePosition.x;
            mdy = Input.mousePosition.y;
            pmx = Input.mousePosition.x;
        }

        // On the welcome screen the tilt follows the total offset from the press, so 100 px to the
        // right gives mdx = 0.3. In the garage the car turns by the movement since the last frame,
        // so 10 px to the right turns it -2 degrees.
        if (Input.GetMouseButton(0))
        {
            if (currentScreen == 0)
            {
                cc.mdx = 0.003f * (Input.mousePosition.x - mdx);
                cc.mdy = 0.005f * (Input.mousePosition.y - mdy);
                fakeShads.rotation = cc.transform.rotation;

            }
            if (currentScreen == 4)
            {
                cc.transform.Rotate(0f, -0.2f * (Input.mousePosition.x - pmx), 0f);
                cc.mdy = -0.05f * (Input.mousePosition.x - pmx);
                cc.mdx = -0.005f * (Input.mousePosition.y - mdy);
                fakeShads.rotation = cc.transform.rotation;
            }
            
            pmx = Input.mousePosition.x;
        }

        // Release clears the car tilt and restores the pressed button's scale and position before
        // any release action runs.
        if (mouseUp)
        {
            cc.mdx = 0f;
            cc.mdy = 0f;

            buttonCalmDown();
            bool r = false;
            string nm;
            string tg;
            RaycastHit hit;
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            if (cam.gameObject.activeSelf && Physics.Raycast(ray, out hit))
            {
                nm = hit.transform.gameObject.name;
                tg = hit.transform.gameObject.tag;

                // c codes the part under the cursor: 1 to 3 for the stars, 4 for the wheel and 0
                // for anything else. Clicking the item already shown passes 0 and hides the info,
                // and so does clicking anything else.
                int c = 0;
                if (nm == "Star3D 1")
                {
                    c = 1;
                }
                if (nm == "Star3D 2")
                {
                    c = 2;
                }
                if (nm == "Star3D 3")
                {
                    c = 3;
                }
                if (nm == "Wheel")
                {
                    c = 4;
                }
                if (currentScreen == 2)
                {
                    
                    if (levelsGrid.showingStar != c)
                    {
                        levelsGrid.showStarInfo(c);
                    }   
                    else
                        levelsGrid.showStarInfo(0);
                }
                if (currentScreen == 5)
                {
                    if (levelsGridIsle.showingStar != c)
                    {
                        levelsGridIsle.showStarInfo(c);
                    }
                    else
                        levelsGridIsle.showStarInfo(0);
                }
                // Selection needs the hit item to be a direct child of the grid on screen, so
                // items of the other grid are ignored.
                if (tg == "GuiSelectItem" && !inGameUI.activeSelf)
                {
                    if (currentScreen == 2 && hit.transform.parent.gameObject == levelsGrid.gameObject)
                    {
                        levelsGrid.select(hit.transform.gameObject);
                        levelsGrid.showStarInfo(0);
                    }
                    if (currentScreen == 5 && hit.transform.parent.gameObject == levelsGridIsle.gameObject)
                    {
                        levelsGridIsle.select(hit.transform.gameObject);
                        levelsGridIsle.showStarInfo(0);
                    }
                }
            }
            //CHECK IN GAME BUTTONS
            ray = cam3D2Canv.ScreenPointToRay(Input.mousePosition);
            // On the pause window, ToMenuBox and ResumeBox swap roles once windowSettingsInG is
            // past page 0: ToMenuBox then resumes and ResumeBox exits. With the win box up they
            // keep the plain roles.
            if (cam3D2Canv.gameObject.activeSelf && Physics.Raycast(ray, out hit, Mathf.Infinity, castMask))
            {
                nm = hit.transform.gameObject.name;
                Debug.Log("MU " + nm);
                if (nm == "ToMenuBox")
                {
                    if (winBox.activeSelf)
                    {
                        Globals.game.exitToMenu();
                    }
                    else
                    {
                        if (windowSettingsInG.currentPage == 0)
                        {
                            Globals.game.exitToMenu();
                        }
                        else
                        {
                            Globals.game.scene.resume();
                        }
                    }
                    // Both boxes are closed after ToMenuBox, whichever one was open.
                    hidePause(true);
                    hideWin();
                }
                if (nm == "RestartBox")
                {
                    // Restart closes the pause menu only; the win box is not touched here.
                    Globals.game.restartLevel(false);
                    hidePause(true);

                }
                if (nm == "ResumeBox")
                {
                    if (winBox.activeSelf)
                    {
                        Globals.game.scene.resume();
                    }
                    else
                    {
                        if (windowSettingsInG.currentPage == 0)
                        {
                            Globals.game.scene.resume();
                        }
                        else
                        {
                            Globals.game.exitToMenu();
                        }
                    }
                    hidePause(true);
                }
                if (nm == "NextBox")
                {
                    Globals.game.nextLevel();
                }
            }
            if (r)
            {
                playClick();
            }
        }

        // Bobs the title by ±0.15 on the welcome screen; phase grows by 0.02 per frame, so one
        // full swing takes about 314 frames.
        if (currentScreen == 0)
        {
            tpos.y = torigY + 0.15f * Mathf.Sin(phase);
            title.localPosition = tpos;
            phase += 0.02f;

        }

    }


    /// <summary>
    /// Turns obj about z from 0 to 180 degrees in 0.4 s with y held at 190. The tween is keyed to
    /// this object, so hideObjects or a new camera tween also stops it.
    /// </summary>
    void spin(Transform obj)
    {
        spinedObject = obj;
        LeanTween.value(gameObject, 0, 180, 0.4f).setOnUpdate(onUpdateSpinTween).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
    }

    Transform spinedObject;

    void onUpdateSpinTween(float v)
    {
        spinedObject.localRotation = Quaternion.Euler(new Vector3(0, 190, v));
    }

    /// <summary>
    /// The confirm box closes before anything else, and nothing happens during a level. safe
    /// changes screens 0 and 4: at 0 it skips the exit prompt, and at 4 it moves the garage
    /// selection with direction 2 and confirms instead of leaving.
    /// </summary>
    public void back(bool safe = false)
    {
        if(confirmBox.activeSelf)
        {
            hideConfirm();
            return;
        }
        if (inGameUI.activeSelf)
        {
            return;
        }
        switch (currentScreen)
                 {
                     case 0: if (!safe) showExitConfirm(); break;
                     case 1: camTweenToWelcome(); break;
                     case 2: camTweenToChapters(); break;
                     // Settings are saved on leaving, then the camera returns to whichever screen
                     // opened them.
                     case 3: Settings.save(); backToPrevious(); break;
                     case 4:
                         if (safe)
                         {
                            garage.navigate(2);
                            garage.confirm();
                            playClick();
                         }
                         else{
                            camTweenToChapters();
                            // Garage choices are saved each time back leaves the garage without
                            // safe.
                            Globals.saveGarage();
                         }
                         break;
                     case 5: camTweenToLevels(); break;
                 }
    }

    /// <summary>
    /// In this class it is called only from back on screen 3. Since every camTweenTo overwrites
    /// prevScreen, the value after this call is 3, so it steps back only once.
    /// </summary>
    void backToPrevious()
    {
        Debug.Log("GO TO PREV " + currentScreen + " p: " + prevScreen);
        switch (prevScreen)
                 {
                     case 0: camTweenToWelcome(); break;
                     case 1: camTweenToChapters(); break;
                     case 2: camTweenToLevels(); break;                  
                     case 3: camTweenToSettings(); break;
                     case 4: camTweenToGarage(); break;
                     case 5: camTweenToIsle(); break;
                 }
    }

    /// <summary>
    /// Pages whichever settings window is open; the two checks run independently of each other.
    /// </summary>
    public void flipSettings()
    {
        if (settingsMenu.gameObject.activeSelf)
        {
            windowSettings.nextPage();
        }
        if (pauseMenu.gameObject.activeSelf)
        {
            windowSettingsInG.nextPage();
        }
    }

    /// <summary>
    /// The blur on the menu camera follows the confirm box, on while it is shown and off when it is
    /// hidden.
    /// </summary>
    public void showExitConfirm()
    {
        cam.GetComponent<BlurOptimized>().enabled = true;
        confirmBox.SetActive(true);
    }

    public void hideConfirm()
    {
        cam.GetComponent<BlurOptimized>().enabled = false;
        confirmBox.SetActive(false);
    }

    /// <summary>
    /// Confirms on the current screen, or in the confirm box if it is up. On the welcome screen
    /// safe goes to chapters; otherwise the selected item decides: 0 chapters, 1 settings, 2 exit
    /// prompt. The welcome items switch to mouse mode after either branch.
    /// </summary>
    public void forward(bool safe = false)
    {
        if (confirmBox.activeSelf)
        {
            windowConfirm.navigate(0);
            return;
        }

        switch (currentScreen)
        {
            case 0:
                if (safe)
                {
                    camTweenToChapters();
                    
                }
                else
                    {
                        if (welcome.selInd == 0)
                        {
                            camTweenToChapters();
                        }
                        if (welcome.selInd == 1)
                        {
                            camTweenToSettings();
                        }
                        if (welcome.selInd == 2)
                        {
                            showExitConfirm();
                        }
                    }
                    welcome.mouseMode();
                break;
            // The garage entry takes precedence over chapters; a locked chapter does nothing.
            case 1:
                if (chapters.garageSelected)
                {
                    camTweenToGarage();
                }
                else
                    if (chapters.isSelectedAvailable())
                    {
                        camTweenToLevels(); 
                    }
                break;
            // safe jumps to the island when it is unlocked; otherwise a selected island button
            // goes there and any other selection is confirmed on the grid.
            case 2:
                if (safe)
                {
                    if(!levelsGrid.isleBtn.isLocked)
                    { 
                        camTweenToIsle();
                    }
                }
                else
                {
                    if (levelsGrid.isleBtn.isSelected)
                    {
                        camTweenToIsle();
                    }
                    else
                    {
                        levelsGrid.confirm();
                    }
                }
                break;
            case 3:
                if (settingsMenu.gameObject.activeSelf)
                {
                    windowSettings.navigate(0);
                }
                if (pauseMenu.gameObject.activeSelf)
                {
                    windowSettingsInG.navigate(0);
                }
                break;
            // safe first moves the selection with direction 0 and clicks; confirm runs in both
            // cases.
            case 4:
                if (safe)
                {
                    garage.navigate(0); playClick();
                }
                    
                 garage.confirm();
                break;
            case 5:
                if (!safe)
                {
                    levelsGridIsle.confirm();
                }
                break;

        }
    }

    /// <summary>
    /// Works as a toggle: from any other screen it opens settings, and from settings it runs back,
    /// which saves and returns.
    /// </summary>
    public void forwardToSettings()
    {
        if (confirmBox.activeSelf)
        {
            windowConfirm.navigate(0);
            return;
        }
        if (currentScreen != 3)
        {
            camTweenToSettings();
        }
        else
        {
            back();
        }
    }

    /// <summary>
    /// Same toggle for the garage; back from there goes to chapters and saves the garage.
    /// </summary>
    public void forwardToGarage()
    {
        if (confirmBox.activeSelf)
        {
            windowConfirm.navigate(0);
            return;
        }
        if (currentScreen != 4)
        {
            camTweenToGarage();
        }
        else
        {
            back();
        }
    }

    /// <summary>
    /// Remembers one pressed button with its scale and position for buttonCalmDown on release; a
    /// second press before release replaces it. Type 0 shrinks it to 80%; type 1 moves it 0.1 down
    /// on pause page 0 and 0.1 up on other pages.
    /// </summary>
    void buttonReaction(Transform btn, int type = 0)
    {
        currentBtn = btn;
        origScale = btn.localScale;
        origPos = btn.localPosition;
        if (type == 0)
        {
            btn.localScale = 0.8f * btn.localScale;
        }
        if (type == 1)
        {
            if(windowSettingsInG.currentPage == 0)
            btn.localPosition = new Vector3(btn.localPosition.x, btn.localPosition.y - 0.1f, btn.localPosition.z);
            else
                btn.localPosition = new Vector3(btn.localPosition.x, btn.localPosition.y + 0.1f, btn.localPosition.z);
        }
    }

    /// <summary>
    /// currentBtn stays set after release, so later releases write the same saved values back to it
    /// again.
    /// </summary>
    void buttonCalmDown()
    {
        if (currentBtn != null)
        {
            currentBtn.localScale = origScale;
            currentBtn.localPosition = origPos;
        }
    }

    Vector3 origScale;
    Vector3 origPos;
    Transform currentBtn;

    /// <summary>
    /// Endpoints of the running camera tween, set by each camTweenTo before tween; pivRot and
    /// pivRotEnd do the same for the level grid's camera pivot.
    /// </summary>
    Vector3 startPos;
    Quaternion startRot;
    Vector3 endPos;
    Quaternion endRot;
    Quaternion pivRot;
    Quaternion pivRotEnd;

    /// <summary>
    /// Each camTweenTo keeps one order: record prevScreen, set currentScreen, take the camera's
    /// current pose as the start, set the target pose, then call tween, which reads currentScreen
    /// to decide what to hide.
    /// </summary>
    void camTweenToWelcome()
    {
        prevScreen = currentScreen;
        currentScreen = 0;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(19, 0.3f, -20.75f - offz);
        endRot = Quaternion.Euler(8, -122, 0);
        tween(onCompleteAnyTween);

        welcome.showOff();
        moveToWelcome();
    }

    void camTweenToChapters()
    {
        // Stops any camera call the level grid has queued before the menu leaves for chapters.
        levelsGrid.cancelCamInvoke();
        prevScreen = currentScreen;
        currentScreen = 1;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(15, 0, -offz);
        endRot = Quaternion.Euler(0, 270, 0);
        tween(onCompleteAnyTween);
        chapters.showOff();
    }

    /// <summary>
    /// Cancelling by this object stops the camera, appear and spin tweens alike, since all three
    /// are keyed to gameObject.
    /// </summary>
    public void hideObjects()
    {
        LeanTween.cancel(gameObject);
        hideArrowsAndButtons();
    }

    void hideArrowsAndButtons()
    {
        for (int i = 0; i < arrows.Length; i++)
        {
           arrows[i].gameObject.SetActive(false);
        }
        garageBtn.SetActive(false);
        isleBtn.SetActive(false);
    }

    void onCompleteAnyTween()
    {
        appearObjects();
    }

    /// <summary>
    /// Per screen: arrows[2] on 1, 2 and 5, arrows[3] on settings and arrows[1] on garage, plus the
    /// island button on 2, the garage button on 1, links on 0, credits on 3 and the rank panel on
    /// 1, 2 and 5. Nothing appears during a level.
    /// </summary>
    void appearObjects()
    {
        if (inGameUI.activeSelf)
            return;
        if(currentScreen==2)
            arrows[2].gameObject.SetActive(true);
        if (currentScreen == 1)
            arrows[2].gameObject.SetActive(true);
        if(currentScreen==3)
            arrows[3].gameObject.SetActive(true);
        if(currentScreen==4)
            arrows[1].gameObject.SetActive(true);
        if (currentScreen == 5)
            arrows[2].gameObject.SetActive(true);
        if (currentScreen == 2)
        {
            isleBtn.SetActive(true);
            isleBtn.GetComponent<Welcome3DItem>().deselect();
            
        }
        if (currentScreen == 1)
        {
            garageBtn.SetActive(true);
        }
        if (currentScreen == 0)
        {
            links.SetActive(true);
            
        }
        if (currentScreen == 3)
        {
            creditsBtn.SetActive(true);
        }
        if(currentScreen == 1 ||currentScreen == 2 ||currentScreen == 5 )
            rank.transform.parent.gameObject.SetActive(true);
            

        // Pops the shown items in by scale from 0.3 to 1 over 0.8 s with an elastic overshoot.
        LeanTween.value(gameObject, 0.3f, 1.0f, 0.8f).setOnUpdate(onUpdateAppTween).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
    }

    void onUpdateAppTween(float v)
    {
        for (int i = 0; i < arrows.Length; i++)
        {
            if(arrows[i].gameObject.activeSelf)
            arrows[i].localScale = new Vector3 (v,v,v);
        }
        // The two buttons rest at scale 50, so v = 0.3 starts them at 15.
        if (garageBtn.activeSelf)
            garageBtn.transform.localScale = new Vector3 (50 * v, 50 * v, 50 * v);
        if (isleBtn.activeSelf)
            isleBtn.transform.localScale = new Vector3(50 * v, 50 * v, 50 * v);

    }

    void camTweenToLevels()
    {
        prevScreen = currentScreen;
        currentScreen = 2;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(16.5f, 0, 0);
        endRot = Quaternion.Euler(0, 270, 0);
        tween(onCompleteAnyTween);
        levelsGrid.showOff();

    }

    void camTweenToSettings()
    {
        prevScreen = currentScreen;
        currentScreen = 3;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(15, 20, -30);
        endRot = Quaternion.Euler(10, 270, 0);
        tween(onCompleteAnyTween);
    }

    /// <summary>
    /// Unlock state is refreshed before the garage appears, and the demo car is moved there at
    /// once, not after the camera arrives.
    /// </summary>
    void camTweenToGarage()
    {
        garage.updateUnlocks();
        prevScreen = currentScreen;
        currentScreen = 4;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(15, -15, -30);
        endRot = Quaternion.Euler(12, 267, 0);
        tween(onCompleteAnyTween);
        moveToGarage();
    }

    void camTweenToIsle()
    {
        prevScreen = currentScreen;
        currentScreen = 5;
        startPos = cam.transform.localPosition;
        startRot = cam.transform.localRotation;
        endPos = new Vector3(16.5f, 0, 30);
        endRot = Quaternion.Euler(0, 270, 0);
        tween(onCompleteAnyTween);
        levelsGridIsle.showOff();
    }

    /// <summary>
    /// Items meant for other screens are hidden before the move; those for the target screen
    /// reappear through onComplete.
    /// </summary>
    void tween(System.Action onComplete = null)
    {
        hideObjects();
        if(currentScreen!=0)
        {
            links.SetActive(false);
        }
        if (currentScreen != 3)
        {
            creditsBtn.SetActive(false);
        }
        if (currentScreen != 1 && currentScreen != 2 && currentScreen != 5 )
        {
                rank.transform.parent.gameObject.SetActive(false);
        }
        // Every camera move also turns the level grid's pivot back to zero, starting from its
        // current rotation.
        pivRotEnd = Quaternion.Euler(0, 0, 0);
        pivRot = levelsGrid.camPivot.localRotation;
        LeanTween.cancel(gameObject);
        // Runs from 0 to 1 in 0.4 s, and the same value is the lerp factor for position, rotation
        // and pivot.
        LeanTween.value(gameObject, 0.0f, 1.0f, 0.4f).setOnUpdate(onUpdateTween).setOnComplete(onComplete).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
    }

    void onUpdateTween(float v)
    {
        // The pivot is written only when its y angle is not already 0.
        if (pivRot.eulerAngles.y != 0)
            levelsGrid.camPivot.localRotation = Quaternion.Lerp(pivRot, pivRotEnd, v);
        cam.transform.localPosition = Vector3.Lerp(startPos, endPos, v);
        cam.transform.localRotation = Quaternion.Lerp(startRot, endRot, v);
    }

    /// <summary>
    /// Mouse x and y at press time, and pmx the x of the previous held frame.
    /// </summary>
    float mdx;
    float mdy;

    float pmx;

    Quaternion quat;


    /// <summary>
    /// Puts the car into demo mode 0.15 above welcomeCarPos facing yaw 90, then lays the fake
    /// shadow under the car 0.035 below that point; ContextMenu lets it be run from the Inspector.
    /// </summary>
    [ContextMenu("ToWelcome")]
    public void moveToWelcome()
    {
        
        cc.demoOn(new Vector3(welcomeCarPos.x, welcomeCarPos.y + 0.15f, welcomeCarPos.z), new Vector3(0, 90, 0));
        fakeShads.position = new Vector3(cc.transform.position.x, welcomeCarPos.y - 0.035f, cc.transform.position.z);
        fakeShads.rotation = cc.transform.rotation;
        
    }

    /// <summary>
    /// Same for the garage: the car sits 0.71 along x and 0.4 above the garage's position with yaw
    /// 150, and the shadow 0.035 below the garage's height.
    /// </summary>
    [ContextMenu("ToGarage")]
    public void moveToGarage()
    {
        
        Vector3 v = garage.transform.position;
        v.y += 0.4f;
        v.x += 0.71f;
        cc.demoOn(v, new Vector3(0, 150, 0));
        fakeShads.position = new Vector3(cc.transform.position.x, garage.transform.position.y - 0.035f, cc.transform.position.z);
        fakeShads.rotation = cc.transform.rotation;
     }
}
