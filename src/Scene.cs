/*
 * Runs the level lifecycle: Start sorts the level objects from levelPacks and hooks the car's
 * start, water and trigger callbacks, initLevel activates and sets up one level, restartLevel puts
 * everything back to its starting state, and endLevel takes the level down again. Car triggers
 * drive checkpoint and lap counting, and reaching the finish with all checkpoints cleared ends the
 * race. initLevel has to run before restartLevel, because the platform and checkpoint arrays are
 * only filled there. pause, resume, enableScene and disableScene switch the car and the time scale
 * between play and menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class Scene : MonoBehaviour
{
  public TurnCam turnCam;
  public WheelButton wheelButton;
  public CameraSwitcher camSwitcher;
  public CarController carController;
  public Transform car;
  public Transform extCamera;
  public Transform environ;
  public Transform skyOnly;
  public WaterSplash waterSplash;
  public Collectable collectable;

  public Transform[] levelPacks;

  /// <summary>
  /// The currently active level, chosen in initLevel and hidden again in endLevel.
  /// </summary>
  private Transform clvl;

  public Transform finish;

  private Transform currentCam;


  private Platform[] platforms;
  private Checkpoint[] checkpoints;

  private List<Transform> levels = new List<Transform>();
  private List<Transform> islands = new List<Transform>();

  private SceneSounds ss;

  public CarUserControl carUserControl;
  public PanelWheels panelWheels;
  public DolphiTrigger dolphiTrigger;
  public BirdTrigger birdTrigger;

  private bool rivalsEnabled = false;
  private Rivals rivals;

  internal bool riding;

  /// <summary>
  /// checkpointsCount is how many checkpoints a run needs; checkpointsLeft counts down as they are
  /// hit and must reach 0 before the finish counts.
  /// </summary>
  private int checkpointsCount = 0;
  private int checkpointsLeft = 0;

  private int lapsCount;
  private int lapsLeft;

  private Vector3 wpos = new Vector3();
  /// <summary>
  /// Keeps the splash sound to one play per restart, while the visual splash repeats on every water
  /// contact.
  /// </summary>
  private bool splashPlayed;

  public void initLevel()
  {
    LevelData currentLevel = Globals.currentLevel;
    // Type 0 picks a regular level by Globals.cLevel; any other type picks an island by chapter,
    // so chapter 1 gives islands[0].
    if (currentLevel.type == 0)
    {
      clvl = levels[Globals.cLevel];
    }
    else
    {
      clvl = islands[Globals.currentLevel.chapter - 1];
    }

    clvl.gameObject.SetActive(true);
    if (rivalsEnabled)
      rivals.on();

    // Move level along X axis to track it
    float px = 0;
    clvl.position = new Vector3(px, clvl.position.y, 0);

    // Searching for Start and Finish dummies
    Transform dummyStart = clvl.Find("Start");
    Transform dummyFinish = clvl.Find("Finish");
    if (dummyStart.gameObject.activeSelf)
      dummyStart.gameObject.SetActive(false);
    // Move Finish line to Finish dummy
    finish.position = dummyFinish.position;
    finish.rotation = dummyFinish.rotation;
    // Move car to Start dummy
    car.position = dummyStart.position;

    carController.setStart(dummyStart);

    if (rivalsEnabled)
      rivals.setStart(dummyStart.transform);

    // Place the camera a car
    extCamera.position = car.position;

    // Find all platforms on this level
    platforms = clvl.transform.GetComponentsInChildren<Platform>();
    checkpoints = clvl.transform.GetComponentsInChildren<Checkpoint>();


    List<Transform> leaves = new List<Transform>();
    List<Transform> places = new List<Transform>();
    foreach (Transform c in clvl.transform)
    {
      if (c.tag == "TimeDummy")
        places.Add(c);
      if (c.tag == "LeafDummy")
      {
        leaves.Add(c);
        c.gameObject.SetActive(false);
      }
    }
    Transform prefLeaf = null;
    // A single leaf dummy serves every level index, and with three dummies ind 1 to 3 selects the
    // first to third. Any other count shows no collectable, and neither does a leaf already
    // collected here.
    if (leaves.Count == 1)
      prefLeaf = leaves[0];
    if (leaves.Count == 3) // !!! Magic constant 3 !!!
      prefLeaf = leaves[Globals.currentLevel.ind - 1];
    if ((prefLeaf != null) && !Globals.isCollectedHere(-1))
    {
      collectable.gameObject.SetActive(true);
      collectable.reset();
      collectable.transform.position = prefLeaf.position;
    }
    else
      collectable.gameObject.SetActive(false);

    if (checkpoints.Length > 0)
    {
      // Two checkpoints per level index, e.g. ind 2 enables the first four found under the level
      // and disables the rest.
      checkpointsCount = Globals.currentLevel.ind * 2;
    }
    else
    {
      checkpointsCount = 0;
    }

    enableCheckpoints();

    // Sorting user places dummies
    carController.setTimePlaces(places);

    // Each chapter from 0 to 3 sets its own lighting; chapter 1 uses sunset instead of day when
    // Globals.dv is set.
    if (Globals.chapter == 0)
      GetComponent<AmbientSetter>().setMorning();

    if (Globals.chapter == 1)
    {
      if (Globals.dv)
        GetComponent<AmbientSetter>().setSunset();
      else
        GetComponent<AmbientSetter>().setDay();
    }

    if (Globals.chapter == 2)
      GetComponent<AmbientSetter>().setSunset();

    if (Globals.chapter == 3)
      GetComponent<AmbientSetter>().setMyst();
  }

  private void enableCheckpoints()
  {
    for (int i = 0; i < checkpoints.Length; i++)
    {
      if (i < checkpointsCount)
        checkpoints[i].enable();
      else
        checkpoints[i].disable();
    }
  }

  private void fallInWater()
  {
    Globals.game.restartLevel();
  }

  /// <summary>
  /// Resets triggers, car, platforms, cameras and counters for a new attempt; firstLoad also clears
  /// the loaded ghost and TopItem.loadedUid.
  /// </summary>
  public void restartLevel(bool firstLoad = false)
  {
    dolphiTrigger.reset();
    if (birdTrigger != null)
      birdTrigger.reset();
    enableScene();
    carController.reset();
    GetComponent<DemoModeSwitcher>().switchToGame();

    foreach (Platform p in platforms)
    {
      p.resetAndStop();
    }

    if (!Globals.freeCams)
      turnCam.reset(firstLoad);
    wheelButton.reset();
    carUserControl.resetValues();

    // With the seat camera, the car starts in the pit state.
    if (Globals.playerCam == "seat")
    {
      carController.inPit = true;
    }

    splashPlayed = false;

    checkpointsLeft = checkpointsCount;
    lapsLeft = lapsCount;
    enableCheckpoints();

    camSwitcher.pauseBlur(false);

    if (rivalsEnabled)
      rivals.reset();

    if (firstLoad)
    {
      carController.ghostLoaded.unsetData();
      TopItem.loadedUid = string.Empty;
    }
    Cursor.visible = true;
  }

  /// <summary>
  /// Called by carController when the car starts: counts a try, starts the platforms and rivals,
  /// and hides the cursor.
  /// </summary>
  private void onCarStart()
  {
    Globals.addTry();
    foreach (Platform p in platforms)
    {
      p.play();
    }
    Globals.game.gui.onCarStart();
    if (rivalsEnabled)
      rivals.go();
    riding = true;
    Cursor.visible = false;
  }

  /// <summary>
  /// removeCar also resets the car body, switches back to the third-person view, demo mode and menu
  /// lighting, and saves player data.
  /// </summary>
  public void endLevel(bool removeCar = false)
  {
    if (removeCar)
    {
      carController.bodyReset();
      camSwitcher.setCamera("thirdPerson", false);
      GetComponent<DemoModeSwitcher>().switchToDemo();
      GetComponent<AmbientSetter>().setMenu();
      collectable.gameObject.SetActive(false);
      Globals.savePlayerData();
    }
    clvl.gameObject.SetActive(false);
    if (rivalsEnabled)
      rivals.off();
    finish.gameObject.SetActive(false);
    disableScene(true);
    riding = false;
  }

  private void onCarTrigger(Collider coll)
  {
    if (coll.gameObject.CompareTag("Water"))
    {
      waterSplash.splashAt(car.position.x, car.position.z);
      // The splash effect appears at the car's XZ position on every water trigger, but the sound
      // plays only once.
      if (splashPlayed) return;
      carController.carAudio.waterSplash();
      splashPlayed = true;
      return;
    }
    if (coll.gameObject.CompareTag("Checkpoint"))
    {
      // The checkpoint collider sits on a child of the Checkpoint object, so the component is
      // taken from the parent.
      coll.transform.parent.GetComponent<Checkpoint>().disable();
      checkpointsLeft--;
      ss.playCheckpoint();
    }
    if (coll.gameObject.name == "Finish")
    {
      triggerFinish();
    }
  }

  private void triggerFinish()
  {
    // Crossing the finish with checkpoints still pending does nothing. Otherwise one lap is used
    // up: at zero or below the race ends, so lapsLeft 1 or 0 ends it on this crossing; any higher
    // value rearms the checkpoints for the next lap.
    if (checkpointsLeft == 0)
    {
      lapsLeft--;
      if (lapsLeft <= 0)
      {
        // finish race
        carController.finishRace();

      }
      else
      {
        ss.playCheckpoint();
        checkpointsLeft = checkpointsCount;
        enableCheckpoints();
      }
    }
  }

  public void collect()
  {
    Globals.collectHere();
    ss.playCollectable();
    // A hint appears on every paintEvery-th collectable, e.g. with 5 on the 5th and the 10th.
    if (Globals.collected % Globals.paintEvery == 0)
    {
      Globals.game.gui.showHintUp(0);
    }
  }
  

  public void pause()
  {
    // disableScene resets the time scale, so 0 has to be set after it or the pause would be
    // undone.
    disableScene(true);
    Time.timeScale = 0;
    camSwitcher.pauseBlur(true);
  }

  public void resume()
  {
    enableScene(true);
    camSwitcher.pauseBlur(false);
  }

  public void enableScene(bool p = false)
  {
    Globals.game.resetTimeScale();
    carController.gameObject.SetActive(true);
    carController.enable(p);    
    finish.gameObject.SetActive(true);
    Cursor.visible = false;
  }

  public void disableScene(bool p = false)
  {
    Globals.game.resetTimeScale();
    carController.disable(p);
    Cursor.visible = true;
  }

  public void unbindCamera()
  {
    camSwitcher.setCamera("cinema", false);
  }

  public void bindCamera()
  {
    camSwitcher.cinemaOff();
  }

  public void toggleCamera()
  {
    // Ignored while the car is off; otherwise the view toggles, the controls follow the new
    // camera, and the choice is saved.
    if (carController.off) return;
    camSwitcher.toggleFirstThird();
    if (Globals.playerCam == "back")
      carUserControl.switchToArrows();
    else
      carUserControl.switchToWheel();
    Globals.saveOpts();

    // The pit state applies only to the seat camera before the car has started.
    if (Globals.playerCam == "seat" && !carController.started)
    {
      carController.inPit = true;
    }
    else
    {
      carController.inPit = false;
    }

    Gui.cleanFocus();
    turnCam.reset();
  }

  void Start()
  {
    finish.gameObject.SetActive(false);

    for (int p = 0; p < levelPacks.Length; p++)
    {
      foreach (Transform level in levelPacks[p])
      {
        if (level.gameObject.activeSelf)
        {
          // The first three packs hold regular levels and later packs hold islands; only children
          // active in the editor are collected, and all of them are hidden below.
          if (p < 3)
          {
            levels.Add(level);
          }
          else
          {
            islands.Add(level);
          }
        }
      }
    }

    if (Globals.playerCam == "back")
      carUserControl.switchToArrows();
    else
      carUserControl.switchToWheel();

    for (int i = 0; i < levels.Count; i++)
    {
      levels[i].gameObject.SetActive(false);
    }

    for (int i = 0; i < islands.Count; i++)
    {
      islands[i].gameObject.SetActive(false);
    }

    // The car reports its start, falls into water and trigger contacts to this scene through these
    // callbacks.
    carController.carStartDelegate = onCarStart;
    carController.fallInWaterDelegate = fallInWater;
    carController.triggerDelegate = onCarTrigger;

    GetComponent<DemoModeSwitcher>().switchToDemo();
    GetComponent<AmbientSetter>().setMenu();

    ss = GetComponent<SceneSounds>();
    rivals = GetComponent<Rivals>();
    rivals.off();
  }

  void Update()
  {
  }

  void FixedUpdate()
  {
    if (camSwitcher.current == null) return;
    // The environment follows the active camera in X and Z at height 0, and the sky turns 0.01
    // degrees per physics step.
    wpos = camSwitcher.current.transform.position;
    wpos.y = 0;
    environ.position = wpos;

    skyOnly.transform.Rotate(0, 0.01f, 0);

  }
}
