/*
 * Polls keyboard and gamepad every frame and turns presses into calls on the shared Game: menu
 * navigation, confirm and back go to game.gui, camera toggling and restarts go to game.scene or
 * game, cinema camera keys go to camSwitcher, and pause sets Time.timeScale together with car
 * audio. Game is cached in Start from Globals.game, so that must be set before this component
 * starts. While comic mode is on, confirm, cancel and Escape skip the comic instead of reaching
 * the GUI.
 */
using UnityEngine;

 public class Inputs : MonoBehaviour
 {
    public CameraSwitcher camSwitcher;
    public Animator testAnim;
    public BodyMods bodyNods;
    public UnityStandardAssets.Vehicles.Car.CarAudio carAudio;
    /// <summary>
    /// Static, so one switch covers every Inputs instance; when false, the Start and shoulder
    /// buttons and both stick readings are ignored and only keyboard navigation remains.
    /// </summary>
    public static bool gamepadEnabled = true;

    private Game game;
    private bool captureMode = false;

    void Start()
    {
      game = Globals.game;
    }

    void Update()
    {
      if (Input.GetKeyDown(KeyCode.Keypad5))
      {
        // The icon file is named after the current level index, e.g. level 3 gives Level3.png.
        Application.CaptureScreenshot("Assets/Resources/LevelIcons/Level"+Globals.cLevel+".png");
      }

      if (Input.GetKeyDown(KeyCode.P))
      {
        // A time scale of 0 is the paused state; resuming goes through game.resetTimeScale rather
        // than setting a value here.
        if (Time.timeScale == 0)
        {
          game.resetTimeScale();
          carAudio.unmute();
        }
        else
        {
          carAudio.mute();
          Time.timeScale = 0;
        }
      }

      if (Input.GetKeyDown(KeyCode.F12))
      {
        captureMode = !captureMode;
      }

      if (captureMode)
      {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
          camSwitcher.toggleCinema(true);
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
          camSwitcher.cinemaTargetToggle();
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
          camSwitcher.cinemaRailedToggle();
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
          camSwitcher.cinemaDOFToggle();
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
          camSwitcher.cinemaSSAOToggle();
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
          camSwitcher.cinemaRailType(0);
        }
        
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
          camSwitcher.cinemaRailType(1);
        }

        // GetKey, not GetKeyDown, so holding the key adjusts depth of field on every frame while
        // capture mode is on.
        if (Input.GetKey(KeyCode.KeypadMinus))
        {
          camSwitcher.cinemaDOF(false);
        }

        if (Input.GetKey(KeyCode.KeypadPlus))
        {
          camSwitcher.cinemaDOF(true);
        }
      }

      if (Input.GetButtonDown("Camera"))
      {
        if (Gui3D.comicMode == false)
        {
          // With the in-game UI hidden the button opens settings; with it shown it switches the
          // camera.
          if (game.gui.inGameUI.activeSelf == false)
          {
            game.gui.forwardToSettings();
          }
          else
          {
            game.scene.toggleCamera();
          }
        }
      }

      if (Input.GetButtonDown("Submit"))
      {
        if (Gui3D.comicMode == true)
        {
          cancelComic();
        }
        else
        {
          game.gui.spaceSignal();
        }
      }

      if (Input.GetButtonDown("Restart"))
      {
        if (Gui3D.splashMode == false)
        {
          if (game.gui.inGameUI.activeSelf == false)
          {
            game.gui.forwardToGarage();
          }
          else
          {
            game.restartLevel();
          }
        }
      }

      if (Input.GetButtonDown("Cancel"))
      {
        if (Gui3D.comicMode == true)
        {
          cancelComic();
        }
        else
        {
          game.gui.backSignal();
        }
      }

      if (gamepadEnabled)
      {
        if (Input.GetButtonDown("Start"))
        {
          game.gui.spaceSignal(true);
        }
					
        if (Input.GetButtonDown("LeftShoulder"))
        {
          game.gui.back(true);
        }

        if (Input.GetButtonDown("RightShoulder"))
        {
          game.gui.forward(true);
        }
      }

      float GPX = 0;
      float GPY = 0;
      float GPS2X, GPS2Y;
      if (gamepadEnabled)
      {
        GPX = GPInput.GetAxis(GameAxes.Turn);
        GPY = GPInput.GetAxis(GameAxes.UpDown);

        GPS2X = Input.GetAxis("Stick2X");
        GPS2Y = Input.GetAxis("Stick2Y");
        // Stick values under 0.1 count as zero, and the view stick is only forwarded when an axis
        // is still nonzero after that.
        if (Mathf.Abs(GPS2X) < 0.1) GPS2X = 0;
        if (Mathf.Abs(GPS2Y) < 0.1) GPS2Y = 0;
        if (GPS2X != 0 || GPS2Y != 0)
          game.gui.viewStickAction(GPS2X, GPS2Y);

      }

      float KBH = Input.GetAxisRaw("HorizontalKey");
      float KBV = Input.GetAxisRaw("VerticalKey");

      // Only one direction is sent per frame, checked in the order right, left, up, down. Gamepad
      // axes need more than 0.3 while keys count at any nonzero value. The gamepad vertical axis
      // is inverted, so a negative value means up. With no input, releaseWait is called instead.
      if (GPX > 0.3f || KBH > 0)
      {
        game.gui.navigate((int)Gui.NavDirection.RIGHT);
      }
      else if (GPX < -0.3f || KBH < 0)
      {
        game.gui.navigate((int)Gui.NavDirection.LEFT);
      }
      else
      if (GPY < -0.3f || KBV > 0)
      {
        game.gui.navigate((int)Gui.NavDirection.UP);
      }
      else if (GPY > 0.3f || KBV < 0)
      {
        game.gui.navigate((int)Gui.NavDirection.DOWN);
      }
      else
      {
        game.gui.releaseWait();
      }

      if (Input.GetKeyDown(KeyCode.Escape))
      {
        if (Gui3D.comicMode == true)
        {
          cancelComic();
        }
        else
        {
          game.gui.backSignal(true);
        }
      }
    }

    /// <summary>
    /// The credits comic wins when both are active; if neither is active, the call does nothing.
    /// </summary>
    private void cancelComic()
    {
      if (game.comicCredits.gameObject.activeSelf)
      {
        game.comicCredits.skipComic();
      }
      else if (game.comic.gameObject.activeSelf)
      {
        game.comic.skipComic();
      }
    }


}
