/*
 * Drives the game's flow between menu, comics and levels, calling Scene for level state and Gui3D
 * for windows. Awake reads the physics step into Globals, and Start registers this object as
 * Globals.game before loading saved data, which needs it. startLevel, restartLevel, nextLevel,
 * onFinish and exitToMenu move between these states, switching the AudioSource clip and volume and
 * logging analytics events. Leaderboard and rank data arrive later through Sender callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class Game : MonoBehaviour {
    public GoogleAnalyticsV4 ga;
    public Scene scene;
    public Gui3D gui;
    public AudioClip ambient;
    public AudioClip menuMusic;
    public AudioClip comicMusic;
    public ComicContent comic;
    public ComicContent comicCredits;
    public AudioSource guiSource;
    public CarAudio carAudio;

    public Slider soundsSlider;
    public Slider musicSlider;
    public Slider visualSlider;

    public SimpleToggle soundsToggle;
    public SimpleToggle musicToggle;

    /// <summary>
    /// Music volume factors applied to SoundControl.musicVolume, one inside a level and one in the
    /// menu.
    /// </summary>
    private const float SIL_LVL = 0.63f;
    private const float SIL_MENU = 0.275f;

    internal void prewarmLevel() { }

    bool inDaLevel;
    AudioSource asc;

    public void startLevel() {
        // The first time level 0 is started, the intro comic is shown instead. The next call
        // starts the level and clears the flag, so the comic shows again on a later start of level
        // 0.
        if (Globals.cLevel == 0 && !startComicShown)
        {
            if (comicCredits.gameObject.activeSelf)
            {
                comicCredits.gameObject.SetActive(false);
            }
            comic.startComic();
            gui.hideObjects();
            startComicShown = true;
        }
        else
        {
            startComicShown = false;
            // The in-game UI must be shown before restartLevel is called, because restartLevel
            // returns early while that UI is hidden.
            gui.showInGameUI();
            scene.initLevel();
            restartLevel(true);
            inDaLevel = true;
            asc.clip = ambient;
            updateMusic();
            asc.Play();
        }
    }

    public void setMusicVolume(float v)
    {
        SoundControl.musicVolume = v;
        updateMusic();
    }

    public void setSoundVolume(float v) {
        SoundControl.effectsVolume = v;
        updateSounds();
    }

    private void updateSounds() {
        guiSource.volume = SoundControl.effectsVolume;
        carAudio.updateVolume();
    }

    /// <summary>
    /// Example: musicVolume 0.8 gives 0.504 inside a level and 0.22 in the menu.
    /// </summary>
    private void updateMusic()
    {        
        if (inDaLevel)
        {
            asc.volume = SIL_LVL * SoundControl.musicVolume;
        }
        else
        {
            asc.volume = SIL_MENU * SoundControl.musicVolume;
        }
    }

    public void restartLevel(bool firstLoad=false)
    {
        // Does nothing unless the in-game UI is showing.
        if (!gui.inGameUI.activeSelf)
        {
            return;
        }
        scene.restartLevel(firstLoad);
        gui.hideWindows();
        // On first load the leaderboard is fetched from the server; on a restart the one already
        // loaded is shown.
        if (firstLoad) {
            Sender.getTop(Globals.currentLevel.model, onGetTop);
        }
        else {
            gui.showTop();
        }
        

        ga.LogEvent("InGame", "Start", "Level_" + Globals.cLevel, 0);
    }

    private void onGetTop(string res, bool error) {
        if (!error)
        {
            Top.setTopData(res);
            // The leaderboard is only shown if the player has not already started riding.
            if (!scene.riding)
            {
                gui.showTop();
            }
        }
        else
        {
            Debug.Log("can't get top");
        }
    }

    public void nextLevel()
    {
        // With Globals.dv set the limit is 23, the last chapter-2 entry in Globals.levels.
        // Reaching the limit returns to the menu instead of advancing.
        int maxLevels = 47;
        if (Globals.dv) { maxLevels = 23; }

        if (Globals.cLevel == maxLevels)
        {
            gui.hideWindows();
            exitToMenu();
        }
        else
        {
            scene.endLevel();
            Globals.cLevel++;
            // Globals.chapter is zero-based, so chapter 2 is stored as 1.
            Globals.chapter = Globals.currentLevel.chapter-1;
            startLevel();
        }
    }

    public void exitToMenu()
    {

        inDaLevel = false;
        
        asc.clip = menuMusic;
        updateMusic();
        asc.Play();
        scene.endLevel(true);

        gui.exitToMenuFromGame();
        gui.showKeyHints();

        Sender.getRank(onGetRank);
    }

    private void onGetRank(string res, bool error) {
        if (!error) {
            gui.setRank(res);
        }
    }

    public void setMusic(AudioClip ac) {
        asc.clip = ac;
        asc.Play();
    }

    

    public void onFinish()
    {
        // Race time is kept in frames and sent in milliseconds, so 12.345 s is sent as 12345.
        Globals.game.ga.LogEvent("InGame", "Finish", "Level_" + Globals.cLevel, (long)(Globals.lastRace.time*Globals.ifps*1000f));
        scene.unbindCamera();
        scene.disableScene();
        LevelData ld = Globals.currentLevel;
        // Finishing the chapter-4 level 12 with at least one star plays the credits comic; any
        // other finish shows the win screen. Both are delayed through Invoke by method name, so
        // renaming showEndComic or showWin breaks the call.
        if (ld.chapter == 4 && ld.ind == 12 && Globals.lastRace.stars > 0)
        {

            Gui3D.comicMode = true;
            Invoke("showEndComic", 1);
        }
        else
        {
            Gui3D.splashMode = true;
            Invoke("showWin", 0.7f);
        }

    }

    private void showEndComic()
    {
        // The intro comic is closed first so it does not stay open under the credits.
        if (comic.gameObject.activeSelf)
        {
            comic.gameObject.SetActive(false);
        }
        comicCredits.startComic();
        gui.inGameUI.SetActive(false);
    }

    public void showWin()
    {
        gui.showWin();
        scene.camSwitcher.pauseBlur(true);
    }

    public void gotoPage(string url)
    {
        Application.OpenURL(url);
    }

	void Start () {
        // Any connected joystick name marks a gamepad as present.
        if (Input.GetJoystickNames().Length > 0) {
            Gui3D.haveGamepad = true;
        }
        asc = gameObject.GetComponent<AudioSource>();
        Settings.qc = GetComponent<QualityControl>();
        // This is set before loadData, which reaches the GUI and scene through Globals.game.
        Globals.game = this;
        Globals.loadData(); // Loading game data from player file
        ga.StartSession();

    }

    void Awake()
    {
        Globals.playerCar = scene.carController;
        // Race times in Globals are counted in fixed-update steps. For example, a 0.02 s step
        // gives fps 50.
        Globals.ifps = Time.fixedDeltaTime;
        Globals.fps = Mathf.RoundToInt(1 / Globals.ifps);
        resetTimeScale();
        comic.gameObject.SetActive(false);
        comicCredits.gameObject.SetActive(false);
    }

    public void resetTimeScale() {
        Time.timeScale = 1;
    }

    public void getOutOfHere() {
        ga.StopSession();
        Application.Quit();
    }

    public Text debugOut;

    private bool sfirst=true;
    private bool mfirst=true;
    private bool startComicShown;
    public void addDebugOnScreen(string str) {
        debugOut.text += "\n"+str;
    }
    public void setDebugOnScreen(string str)
    {
        debugOut.text = str;
    }
}
