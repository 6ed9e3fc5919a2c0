// Scene 1, the main scene, built in code: the game's objects with the references the engine's scene would set; art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;

public static class MainScene
{
    /// <summary>
    /// Four body mod names in one order; the body's mods, its fake shadows and the garage's mod
    /// icons are all built from it, so index i means the same mod in each.
    /// </summary>
    static readonly string[] modNames = { "Mod_Stock", "Mod_Rally", "Mod_Shakotan", "Mod_Sport" };
    /// <summary>
    /// go adds every object created without a parent to this list. build passes each one left here
    /// to SceneFiller.fill at its end; prefab removes its object first.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();
    /// <summary>The layer of the in-game windows' boxes, which Gui3D casts for with castMask.</summary>
    const int boxLayer = 5;

    /// <summary>Levels run along +z from "Start" (z 0) to "Finish" (z 80); checkpoints, leaves and time markers lie between.</summary>
    public static void build(string serverUrl)
    {
        // A fresh list on each build, so roots from an earlier call are not filled again.
        roots = new List<GameObject>();
        go("EventSystem", null).AddComponent<EventSystem>();
        // The Sender takes the server URL that build was given.
        add<Sender>("Sender", null).serverUrl = serverUrl;
        GoogleAnalyticsV4 ga = add<GoogleAnalyticsV4>("GoogleAnalyticsV4", null);

        // The car: wheels 0, 1 in front; its body holds the mods; the driver model is what the cameras hide.
        GameObject car = go("Car", null);
        // The car starts 50 units behind each level's Start at z 0, half a unit up, with a 1000
        // mass on its Rigidbody.
        car.transform.position = new Vector3(0f, 0.5f, -50f);
        car.AddComponent<Rigidbody>().mass = 1000f;
        CarController cc = car.AddComponent<CarController>();
        CarUserControl cuc = car.AddComponent<CarUserControl>();
        CarAudio ca = car.AddComponent<CarAudio>();
        WheelCollider[] wheels = kids<WheelCollider>("WheelCollider", 4, car.transform);
        GameObject[] meshes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Even indices go left (x -0.8), odd ones right (x 0.8); indices 0 and 1 are the front
            // pair at z 1.3 and 2, 3 the rear at z -1.3, so wheel 3 lands at (0.8, 0, -1.3).
            wheels[i].transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0f, i < 2 ? 1.3f : -1.3f);
            // meshes holds the WheelN objects, each one under its own WheelPivotN on the car, not
            // the pivots.
            meshes[i] = go("Wheel" + i, go("WheelPivot" + i, car.transform).transform);
            // Hub, Cont and Rim nest under each wheel object; no reference to them is kept here.
            go("Rim", go("Cont", go("Hub", meshes[i].transform).transform).transform);
        }
        TireEffects[] effects = kids<TireEffects>("TireEffects", 4, car.transform);
        foreach (TireEffects e in effects) add<ParticleSystem>("Trail", e.transform);
        set(cc, "m_WheelColliders", wheels); set(cc, "m_WheelMeshes", meshes); set(cc, "tireEffects", effects);
        cc.tireAudio = add<TireAudio>("TireAudio", car.transform);
        cc.tireAudio.gameObject.AddComponent<AudioSource>();
        cc.ch3D = add<Chars3D>("Chars3D", car.transform);
        cc.ch3D.charsCont = go("Chars", cc.ch3D.transform);
        // Twelve Char filters sit under charsCont, each with an empty mesh named after it.
        for (int i = 0; i < 12; i++) add<MeshFilter>("Char" + i, cc.ch3D.charsCont.transform).sharedMesh = new Mesh { name = "Char" + i };
        cc.ch3D.places = kids<MeshFilter>("Place", 5, cc.ch3D.transform);
        // One BodyMods serves as the controller's bodyMods and, through its transform, as cc.body.
        BodyMods bm = cc.bodyMods = add<BodyMods>("Body", car.transform);
        cc.body = bm.transform;
        // mods and fakeShads follow modNames, so index 1 is Mod_Rally and Mod_RallyShadow.
        bm.mods = modNames.Select(n => go(n, bm.transform)).ToArray();
        bm.fakeShads = modNames.Select(n => go(n + "Shadow", bm.transform)).ToArray();
        // Each wheel prefab is created as a root and then handed to prefab, which takes it back
        // out of roots.
        bm.wheelPrefabs = new[] { "WheelStock", "WheelRally", "WheelShakotan" }.Select(n => prefab(go(n, null))).ToArray();
        // The alignment transforms are the same four WheelN objects that m_WheelMeshes holds, in
        // the same order.
        bm.alignments = meshes.Select(m => m.transform).ToArray();
        cc.ghost = add<Ghost>("Ghost", null);
        cc.ghostLoaded = add<Ghost>("GhostLoaded", null);

        // Cameras in CameraSwitcher's order: first (seat), third, cinema, gui, comic.
        Camera seat = camera("SeatCam", car.transform, true);
        // The seat camera rides on the car, 0.35 to the left and 1 up.
        seat.transform.localPosition = new Vector3(-0.35f, 1f, 0f);
        AutoFPCam fp = seat.gameObject.AddComponent<AutoFPCam>();
        GameObject rig = go("CameraRig", null);
        TurnCam turn = rig.AddComponent<TurnCam>();
        // The rig follows the car on its own, and the third-person camera hangs from its Pivot.
        rig.AddComponent<SimpleAutoCam>().SetTarget(car.transform);
        turn.autofpcam = fp;
        turn.pivot = go("Pivot", rig.transform).transform;
        Camera third = camera("ThirdCam", turn.pivot, true);
        // The third-person camera sits 2 above and 5 behind the pivot.
        third.transform.localPosition = new Vector3(0f, 2f, -5f);
        turn.cam = third.gameObject;
        Camera cinema = camera("CinemaCam", null, true);
        cinema.gameObject.AddComponent<LookAtSimple>().SetTarget(car.transform);
        // MouseControl and CameraRails start disabled, so only LookAtSimple steers the cinema
        // camera at first.
        cinema.gameObject.AddComponent<MouseControl>().enabled = false;
        cinema.gameObject.AddComponent<CameraRails>().enabled = false;
        cinema.gameObject.AddComponent<DepthOfField>();
        cinema.gameObject.AddComponent<ScreenSpaceAmbientOcclusion>();
        GameObject gui = go("Gui3D", null);
        Camera guiCam = camera("GuiCam", gui.transform, true);
        // The comic camera is the only one of the five without BlurOptimized.
        Camera comicCam = camera("ComicCam", null, false);
        CameraSwitcher cs = add<CameraSwitcher>("CameraSwitcher", null);
        // Array order is the switcher's index order: 0 seat, 1 third, 2 cinema, 3 gui, 4 comic.
        cs.cameras = new[] { seat, third, cinema, guiCam, comicCam };
        cs.slow = go("Driver", car.transform);
        cs.slowAnim = go("DriverAnim", car.transform);
        cs.slowFace = go("DriverFace", cs.slowAnim.transform);
        cs.slowSkin = add<SkinnedMeshRenderer>("DriverSkin", cs.slowAnim.transform);

        // The level packs as Scene reads them: packs 0-2 road levels in Globals.levels order, pack 3 one island per chapter.
        Transform[] packs = gos("Pack", 4, go("Levels", null).transform).Select(p => p.transform).ToArray();
        // Globals.levels must hold at least 24 entries.
        for (int i = 0; i < 24; i++)
        {
            int ind = Globals.levels[i].ind;
            // i / 12 places levels 0–11 in pack 0 and 12–23 in pack 1. Checkpoints are 2·ind for
            // ind 0..2 (0, 2 or 4) and 0 for any higher ind. Each road level gets one leaf.
            level(Globals.levels[i].model, packs[i / 12], ind <= 2 ? 2 * ind : 0, 1);
        }
        // Both islands go in pack 3 with no checkpoints and three leaves each.
        level("Island1", packs[3], 0, 3);
        level("Island3", packs[3], 0, 3);
        // The scene-wide Finish is a 12 by 6 by 3.572 trigger at the origin, apart from each
        // level's own Finish marker.
        GameObject finish = trigger(go("Finish", null), new Vector3(12f, 6f, 3.572f));
        Collectable leaf = add<Collectable>("Leaf", null);
        // The leaf trigger is a 3-unit cube that starts switched off.
        trigger(leaf.gameObject, new Vector3(3f, 3f, 3f)).SetActive(false);
        // A box 12 high centred at y -10 spans y -16 to -4; at 2000 by 2000 it covers the whole
        // area below the roads.
        trigger(tagged("Water", "Water", null), new Vector3(2000f, 12f, 2000f)).transform.position = new Vector3(0f, -10f, 0f);
        WaterSplash splash = add<WaterSplash>("WaterSplash", null);
        splash.gameObject.AddComponent<ParticleSystem>();
        BirdTrigger bird = add<BirdTrigger>("BirdTrigger", null);
        // The bird trigger waits at z 10 and the dolphin trigger at z 25, both the same 12 by 6 by
        // 2 gates as the checkpoints.
        trigger(bird.gameObject, new Vector3(12f, 6f, 2f)).transform.position = new Vector3(0f, 0.5f, 10f);
        bird.bc = add<BirdCont>("Bird", bird.transform);
        DolphiTrigger dolphi = add<DolphiTrigger>("DolphinTrigger", null);
        trigger(dolphi.gameObject, new Vector3(12f, 6f, 2f)).transform.position = new Vector3(0f, 0.5f, 25f);
        dolphi.dolphin = go("Dolphin", dolphi.transform);

        // The comics: the story one's frames carry CFrame5, CFrame1, CFrame2 and CFrame3.
        ComicContent story = comic("Comic", 0, comicCam, 4), credits = comic("ComicCredits", 1, comicCam, 1);
        ComicAudio audio = add<ComicAudio>("ComicAudio", story.transform);
        audio.gameObject.AddComponent<AudioSource>();
        // Each frame script goes onto an existing Frame object, so that object carries both its
        // ComicFrame and the frame script.
        CFrame5 f5 = story.frames[0].gameObject.AddComponent<CFrame5>();
        f5.fog = add<MeshRenderer>("Fog", f5.transform).gameObject;
        f5.ntexs = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D() };
        CFrame1 f1 = story.frames[1].gameObject.AddComponent<CFrame1>();
        f1.ca = audio;
        f1.cfButt = add<CFrame1Butt>("Butterfly", f1.transform);
        f1.cz1 = add<CFrame1Z>("Bush1", f1.transform);
        f1.cz2 = add<CFrame1Z>("Bush2", f1.transform);
        story.frames[2].gameObject.AddComponent<CFrame2>().ca = audio;
        CFrame3 f3 = story.frames[3].gameObject.AddComponent<CFrame3>();
        f3.ca = audio;
        f3.head1 = add<MeshRenderer>("Head1", f3.transform).gameObject;
        f3.head2 = add<MeshRenderer>("Head2", f3.transform).gameObject;

        // The 3D menu (under Menu3D, hidden in a level) and the windows that also show in a level.
        Transform menu = go("Menu3D", gui.transform).transform;
        // The floor the menu car stands on, at its welcome and garage spots.
        solid(go("Floor", menu), new Vector3(-25f, -0.4f, -25f), new Vector3(60f, 1f, 60f));
        gui.AddComponent<AudioSource>();
        Welcome3D welcome = add<Welcome3D>("Welcome3D", menu);
        welcome.btns = new[] { "PlayBtn", "SettingsBtn", "ExitBtn" }.Select(n => button(n, welcome.transform)).ToArray();
        GameObject chaptersGo = go("Chapters3D", menu);
        Chapter3DItem[] chapterItems = kids<Chapter3DItem>("Chapter", 4, chaptersGo.transform);
        for (int i = 0; i < 4; i++)
        {
            chapterItems[i].ind = i;
            collide(chapterItems[i].gameObject).tag = "GuiSelectChapter";
        }
        LevelsGrid3D grid = grid3D("LevelsGrid", menu, 0), isle = grid3D("LevelsGridIsle", menu, 1);
        WindowSettings options = settings("Options", menu, 0), pause = settings("PauseWindow", gui.transform, boxLayer);
        // The options stand where the menu's camera looks on the settings screen, their slider's units at the 3D canvas' scale.
        options.transform.localPosition = new Vector3(5f, 18f, -30f);
        options.transform.localEulerAngles = new Vector3(10f, 270f, 0f);
        options.transform.localScale = Vector3.one * 0.02f;
        // The three pause boxes take boxLayer so Gui3D's castMask can hit them.
        pause.gameObject.AddComponent<PauseWindow3D>().btns = new[] { "ResumeBox", "RestartBox", "ToMenuBox" }.Select(n => collide(go(n, pause.transform), boxLayer)).ToArray();
        // The pause window stays off until shown.
        pause.gameObject.SetActive(false);
        WindowSettings confirm = add<WindowSettings>("ExitConfirm", menu);
        label(confirm.transform, "Title", "exit the game?");
        // The confirm page's rows are SimpleMenuItem, so page stores "cancel" and "exit" as their
        // actions.
        confirm.pages = new[] { page(confirm.transform, "Page", ("No", typeof(SimpleMenuItem), "cancel"), ("Yes", typeof(SimpleMenuItem), "exit")) };
        confirm.gameObject.SetActive(false);
        Garage garage = add<Garage>("Garage", menu);
        PaintPalette paints = add<PaintPalette>("PaintPalette", garage.transform);
        // Ten colours run i/9 from (0, 1, 0.5) at i = 0 to (1, 0, 0.5) at i = 9.
        paints.colors = Enumerable.Range(0, 10).Select(i => new Color(i / 9f, 1f - i / 9f, 0.5f)).ToArray();
        paints.swatchPrefab = prefab(swatch<PaintSwatchItem>("PaintSwatch"));
        ModsPalette mods = add<ModsPalette>("ModsPalette", garage.transform);
        mods.swatchPrefab = prefab(swatch<ModSwatchItem>("ModSwatch"));
        mods.modsIcons = modNames.Select(n => prefab(go(n + "Icon", null))).ToArray();
        PanelWheels panel = add<PanelWheels>("PanelWheels", menu);
        panel.wheels = gos("GoldWheel", 5, panel.transform);
        WinWindow3D win = add<WinWindow3D>("WinWindow", gui.transform);
        win.gameObject.AddComponent<AudioSource>();
        win.stars = kids<MeshRenderer>("Star", 4, win.transform);
        win.starsPS = kids<ParticleSystem>("StarBurst", 4, win.transform);
        // The win boxes are on boxLayer; btns holds their MeshRenderers, not the objects.
        win.btns = new[] { "ToMenuBox", "RestartBox", "NextBox" }.Select(n => collide(go(n, win.transform), boxLayer).AddComponent<MeshRenderer>()).ToArray();

        // The in-game UI: hints, the leaderboard with its row prefab, the controls window, the touch wheel.
        InGameUI igu = ui("InGameUI", gui.transform).AddComponent<InGameUI>();
        igu.winWin3D = win;
        igu.keyHints = ui("KeyHints", igu.transform);
        KeyHintsInGame hints = igu.keyHints.AddComponent<KeyHintsInGame>();
        hints.picsGamepad = gos("Gamepad", 2, hints.transform);
        hints.picsKeyboard = gos("Keyboard", 2, hints.transform);
        igu.keyHintsBottom = ui("KeyHintsBottom", igu.transform);
        igu.hintUp = ui("HintUp", igu.transform);
        add<Text>("Hint", igu.hintUp.transform);
        // Three Target texts sit under the in-game UI.
        igu.targets = kids<Text>("Target", 3, igu.transform);
        igu.controls = ui("Controls", igu.transform);
        igu.controls.AddComponent<Controls>();
        Top top = ui("Top", igu.transform).AddComponent<Top>();
        igu.top = top.gameObject;
        // The leaderboard row is a root until prefab turns it into Top's row prefab.
        GameObject row = ui("TopItem", null);
        TopItem item = row.AddComponent<TopItem>();
        item.ghostBtn = ui("GhostBtn", row.transform);
        item.ghostBtn.AddComponent<Button>();
        // ClickCall keeps target and method as fields, so each copy of the row adds its own
        // listener in Awake.
        ClickCall call = item.ghostBtn.AddComponent<ClickCall>();
        call.target = item; call.method = "itemMD";
        top.topPref = prefab(row);
        WheelButton wheelBtn = ui("WheelButton", igu.transform).AddComponent<WheelButton>();
        wheelBtn.gameObject.AddComponent<Image>();
        wheelBtn.car = cc; wheelBtn.control = cuc;
        cc.inGameUI = igu;
        GARNENOLogo logo = ui("GARNENOLogo", gui.transform).AddComponent<GARNENOLogo>();
        GameObject hint = ui("UnlockHint", gui.transform);
        add<Text>("Hint", hint.transform);
        Gui3DColors colors = gui.AddComponent<Gui3DColors>();
        // Both arrays hold four materials, one for each chapter.
        colors.pchapters = Enumerable.Range(0, 4).Select(i => mat("Chapter" + i)).ToArray();
        colors.pchaptersDisabled = Enumerable.Range(0, 4).Select(i => mat("ChapterDisabled" + i)).ToArray();

        // Both buttons are tagged Button3D and parented to the menu, like the welcome buttons.
        Welcome3DItem garageBtn = button("GarageBtn", menu), isleBtn = button("IslandBtn", menu);

        // Script execution order: Gui3D (after the buttons it hides), then Game, then the scripts that read Globals.game in Start.
        Gui3D g3 = gui.AddComponent<Gui3D>();
        g3.garageBtn = garageBtn.gameObject; g3.isleBtn = isleBtn.gameObject;
        g3.levelsGrid = grid; g3.levelsGridIsle = isle; g3.welcome = welcome; g3.cam = guiCam;
        // Four arrows; each one after the first gets a clickable Back child.
        g3.arrows = gos("Arrow", 4, menu).Select(a => a.transform).ToArray();
        foreach (Transform a in g3.arrows.Skip(1)) collide(go("Back", a));
        g3.links = go("Links", menu);
        collide(go("Gear", g3.links.transform));
        // 1 << 5 is 32, a mask of the box layer alone.
        g3.castMask = 1 << boxLayer;
        g3.gui3D = menu.gameObject; g3.settingsMenu = options.gameObject; g3.pauseMenu = pause.gameObject;
        g3.winBox = win.gameObject; g3.confirmBox = confirm.gameObject;
        g3.garage = garage; g3.comic = story; g3.logoScreen = logo.gameObject; g3.unlockHint = hint;
        g3.inGameUI = igu.gameObject; g3.cc = cc;
        g3.rank = add<Text>("Rank", go("RankPanel", gui.transform).transform);
        GameObject gameGo = go("Game", null);
        Game game = gameGo.AddComponent<Game>();
        gameGo.AddComponent<QualityControl>();
        gameGo.AddComponent<AudioSource>();
        game.ga = ga; game.gui = g3; game.comic = story; game.comicCredits = credits; game.carAudio = ca;
        Chapters3D chapters = g3.chapters = chaptersGo.AddComponent<Chapters3D>();
        chapters.chapters = chapterItems; chapters.levelsGrid = grid;
        Inputs inputs = add<Inputs>("Inputs", null);
        inputs.camSwitcher = cs; inputs.bodyNods = bm; inputs.carAudio = ca;
        GameObject sceneGo = go("Scene", null);
        Scene scene = game.scene = sceneGo.AddComponent<Scene>();
        AmbientSetter ambient = sceneGo.AddComponent<AmbientSetter>();
        // The chained assignment makes all four fields share one three-colour array, so changing
        // an entry through one changes them all.
        ambient.colorsMorning = ambient.colorsDay = ambient.colorsSunset = ambient.colorsMist = new[] { Color.white, Color.grey, Color.black };
        DemoModeSwitcher demo = sceneGo.AddComponent<DemoModeSwitcher>();
        demo.camSwitcher = cs; demo.cc = cc; demo.gui3DCamera = guiCam;
        sceneGo.AddComponent<SceneSounds>();
        sceneGo.AddComponent<AudioSource>();
        sceneGo.AddComponent<Rivals>();
        sceneGo.AddComponent<ScreenOverlay>();
        scene.turnCam = turn; scene.wheelButton = wheelBtn; scene.camSwitcher = cs; scene.carController = cc; scene.car = car.transform;
        scene.extCamera = rig.transform; scene.waterSplash = splash; scene.collectable = leaf; scene.levelPacks = packs;
        scene.finish = finish.transform; scene.carUserControl = cuc; scene.panelWheels = panel;
        scene.dolphiTrigger = dolphi; scene.birdTrigger = bird;
        // scenery needs scene.carController, which was assigned just above.
        scenery(scene, story, meshes, gui.transform);

        // Passing true also reaches inactive objects, so the hidden pause window's handles get the
        // gui camera too.
        foreach (PB3DHandle h in gui.GetComponentsInChildren<PB3DHandle>(true)) h.cam = guiCam;
        // This runs last, after every reference is set; objects already made into prefabs are no
        // longer in roots.
        foreach (GameObject r in roots) SceneFiller.fill(r);
    }

    /// <summary>
    /// Each level is laid out along local z. With leaves = 3 the leaves sit at 50, 55 and 60, and
    /// the time markers at 30 and 60. With checkpoints = 2 the checkpoints sit at 70·i/3, so about
    /// 23.33 and 46.67.
    /// </summary>
    static void level(string name, Transform pack, int checkpoints, int leaves)
    {
        Transform l = go(name, pack).transform;
        at(go("Start", l), 0f);
        at(go("Finish", l), 80f);
        for (int i = 0; i < leaves; i++) at(tagged("Leaf" + i, "LeafDummy", l), 50f + 5f * i);
        for (int i = 1; i <= 2; i++) at(tagged("TimeMarker" + i, "TimeDummy", l), 30f * i);
        // With 0 checkpoints the loop is skipped, so the division by checkpoints + 1 never runs
        // with zero checkpoints.
        for (int i = 1; i <= checkpoints; i++)
        {
            GameObject cp = at(go("Checkpoint" + i, l), 70f * i / (checkpoints + 1));
            cp.AddComponent<Checkpoint>();
            // Each checkpoint's trigger is a Gate child tagged Checkpoint, 12 wide, 6 high and 2
            // deep.
            trigger(tagged("Gate", "Checkpoint", cp.transform), new Vector3(12f, 6f, 2f));
            go("Look", cp.transform);
        }
        // at places the Platform at (0, 0.5, 40), then the offset moves it to (20, 0.5, 40),
        // beside the road.
        at(add<Platform>("Platform", l).gameObject, 40f).transform.localPosition += new Vector3(20f, 0f, 0f);
        // The road the car drives on: 10 wide, its top 0.3 under the Start, from behind the Start to past the Finish.
        solid(go("Road", l), new Vector3(0f, -0.3f, 50f), new Vector3(10f, 1f, 120f));
    }

    static ComicContent comic(string name, int type, Camera cam, int frames)
    {
        ComicContent c = add<ComicContent>(name, null);
        c.type = type; c.cam = cam;
        c.front = add<MeshRenderer>("Front", c.transform).gameObject;
        collide(go("Skip", c.transform));
        // frames gets one ComicFrame per index, named Frame0 upwards.
        c.frames = kids<ComicFrame>("Frame", frames, c.transform);
        return c;
    }

    static LevelsGrid3D grid3D(string name, Transform parent, int mode)
    {
        LevelsGrid3D g = add<LevelsGrid3D>(name, parent);
        g.mode = mode;
        // The level item template starts as a root tagged GuiSelectItem with a collider, and
        // prefab turns it into levelItem.
        GameObject item = collide(tagged("LevelItem3D", "GuiSelectItem", null));
        item.AddComponent<LevelItem3D>().stars = kids<MeshRenderer>("Star", 3, item.transform);
        g.levelItem = prefab(item);
        // The selected-item copy lives under the grid itself; it is tagged and clickable like the
        // template.
        g.li3DSel = collide(tagged("LevelItem3DSelected", "GuiSelectItem", g.transform)).AddComponent<LevelItem3DSelected>();
        // Stars are named Star3D 1 to Star3D 3, each clickable, and the array holds their
        // MeshRenderers.
        g.li3DSel.stars = new[] { 1, 2, 3 }.Select(i => collide(go("Star3D " + i, g.li3DSel.transform)).AddComponent<MeshRenderer>()).ToArray();
        g.li3DSel.wheel = collide(go("Wheel", g.li3DSel.transform));
        g.arrowLeft = collide(go("ArrowLeft", g.transform));
        g.arrowRight = collide(go("ArrowRight", g.transform));
        g.lines = gos("Line", 3, g.transform);
        return g;
    }

    /// <summary>A two-page options window: its rows carry the Settings names; a row with no control turns the page.</summary>
    static WindowSettings settings(string name, Transform parent, int layer)
    {
        WindowSettings w = add<WindowSettings>(name, parent);
        // The page-turn button takes the layer the caller gives: 0 for the options, boxLayer for
        // the pause window.
        collide(go("NextPageBtn", w.transform), layer);
        // Page1 has six rows and Page2 five; "More" and "Back" have no control, so each is a label
        // alone.
        w.pages = new[] {
            page(w.transform, "Page1", ("Sounds", typeof(PB3D), "sounds"), ("Music", typeof(PB3D), "music"), ("Ghost", typeof(Checkboxy), "ghost"),
                ("Sensitivity", typeof(PB3D), "sensitivity"), ("Analog", typeof(Checkboxy), "analog"), ("More", null, null)),
            page(w.transform, "Page2", ("Gamepad", typeof(Checkboxy), "gamepad"), ("Quality", typeof(Checkboxy), "quality"),
                ("Device", typeof(StrSelector), "device"), ("GasAxis", typeof(StrSelector), "gas_axis"), ("Back", null, null)),
        };
        return w;
    }

    static SettingsPage page(Transform window, string name, params (string label, Type control, string prop)[] rows)
    {
        SettingsPage p = add<SettingsPage>(name, window);
        // Row i sits i units below the first, so the third row is at y -2.
        p.items = rows.Select((r, i) =>
        {
            SettingsItem si = add<SettingsItem>(r.label, p.transform);
            si.transform.localPosition = new Vector3(0f, -i, 0f);
            // Only the device and gas-axis rows get devsToShow 1; all others get 0.
            si.devsToShow = r.prop == "device" || r.prop == "gas_axis" ? 1 : 0;
            label(si.transform, "Label", r.label);
            // A row with no control stops after its label, with no Control child and no collider.
            if (r.control == null) return si;
            GameObject c = go("Control", si.transform);
            if (r.control == typeof(Checkboxy)) go("Check", c.transform);
            if (r.control == typeof(StrSelector))
            {
                label(c.transform, "Value", "");
                // A selector is clicked through its Left and Right arrows, which get colliders;
                // the control itself gets none (see below).
                foreach (string arrow in new[] { "Left", "Right" }) collide(go(arrow, c.transform)).AddComponent<SelectorArrow>();
            }
            Component k = c.AddComponent(r.control);
            // A PB3D bar gets a clickable Handle child. handlerScript is assigned inside the
            // expression, and handler is that handle's transform.
            if (k is PB3D bar) bar.handler = collide((bar.handlerScript = add<PB3DHandle>("Handle", c.transform)).gameObject).transform;
            else if (!(k is StrSelector)) collide(c);
            // SimpleMenuItem takes prop as its action; every other control gets it through set as
            // propertyName, so those types must have that field.
            if (k is SimpleMenuItem smi) smi.action = r.prop; else set(k, "propertyName", r.prop);
            return si;
        }).ToArray();
        return p;
    }

    static Welcome3DItem button(string name, Transform parent)
    {
        // Welcome buttons are tagged Button3D and clickable, and their label shows the object's
        // name.
        Welcome3DItem b = collide(tagged(name, "Button3D", parent)).AddComponent<Welcome3DItem>();
        add<MeshRenderer>("Box", b.transform);
        label(b.transform, "Label", name);
        return b;
    }

    static GameObject swatch<T>(string name) where T : Component
    {
        // Swatches are created as roots with a collider; callers pass them to prefab.
        GameObject s = collide(go(name, null));
        s.AddComponent<T>();
        add<MeshRenderer>("Box", s.transform);
        return s;
    }

    /// <summary>The scenery that moves by itself, under the environment that follows the camera; a sector number and the
    /// road that leapfrogs under the car; the story comic's day and night clock; the car's brake light, suspensions and
    /// mudguards; the frame-rate texts.</summary>
    static void scenery(Scene scene, ComicContent story, GameObject[] wheels, Transform gui)
    {
        CarController cc = scene.carController;
        // The environment root is stored on the scene; the clouds, waves and water surface are its
        // children.
        Transform environ = scene.environ = go("Environ", null).transform;
        AbstractCloud clouds = add<AbstractCloud>("Clouds", environ);
        clouds.transform.localPosition = new Vector3(0f, 60f, 0f);
        // Both cloud particle objects start as roots and become prefabs for the clouds to use.
        clouds.particle = prefab(add<ParticleSystem>("Cloud1", null).gameObject);
        clouds.particle2 = prefab(add<ParticleSystem>("Cloud2", null).gameObject);
        kids<WaterWave>("Wave", 3, environ);
        MeshFilter water = add<MeshFilter>("WaterSurface", environ);
        // The water surface's mesh is one triangle at z 0.1.
        water.sharedMesh = new Mesh { name = "Water", vertices = new[] { new Vector3(-1f, -1f, 0.1f), new Vector3(1f, -1f, 0.1f), new Vector3(0f, 1f, 0.1f) } };
        water.gameObject.AddComponent<MeshRenderer>();
        water.gameObject.AddComponent<WaterSurface>();
        water.gameObject.AddComponent<WaterTexSurface>();
        add<TextMesh>("SectorNumber", null).gameObject.AddComponent<SectorNumber>().transform.position = new Vector3(10f, 1f, 40f);
        InfinteRoad road = add<InfinteRoad>("InfiniteRoad", null);
        road.target = cc.transform;
        road.part1 = go("Road1", road.transform).transform; road.part2 = go("Road2", road.transform).transform;
        // Both road halves are stretched 20 times along z and follow the car's transform.
        road.part1.localScale = road.part2.localScale = new Vector3(1f, 1f, 20f);

        // The day-night clock hangs under the story comic, with its own two bushes.
        ClockDayNight clock = story.clock = add<ClockDayNight>("Clock", story.transform);
        clock.cz1 = add<CFrame1Z>("Bush1", clock.transform);
        clock.cz2 = add<CFrame1Z>("Bush2", clock.transform);

        BrakeLight brake = add<BrakeLight>("BrakeLight", cc.transform);
        brake.car = cc;
        kids<MeshRenderer>("Light", 2, brake.transform);
        // Suspension i gets wheel object i, the same WheelN the controller's mesh array holds.
        for (int i = 0; i < 4; i++) add<Suspension>("Suspension" + i, cc.transform).wheel = wheels[i];
        for (int i = 0; i < 2; i++) add<Mudguard>("Mudguard" + i, cc.transform).carController = cc;
        ui("FPSCounter", gui).AddComponent<Text>().gameObject.AddComponent<FPSCounter>();
        ui("FPSDisplay", gui).AddComponent<Text>().gameObject.AddComponent<FPSDisplay>();
    }

    static Camera camera(string name, Transform parent, bool blur)
    {
        // Every camera built here is tagged MainCamera; only the blur flag differs.
        Camera c = tagged(name, "MainCamera", parent).AddComponent<Camera>();
        if (blur) c.gameObject.AddComponent<BlurOptimized>();
        return c;
    }

    static void solid(GameObject g, Vector3 center, Vector3 size)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        // A solid box; center and size are in the object's local units.
        b.center = center; b.size = size;
    }

    static GameObject trigger(GameObject g, Vector3 size)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        // The box stays centred on the object, and the same object comes back for chaining.
        b.isTrigger = true; b.size = size;
        return g;
    }

    /// <summary>A collider for the pointer to find (the engine's mouse picks by colliders), on a layer.</summary>
    static GameObject collide(GameObject g, int layer = 0) { g.AddComponent<BoxCollider>(); g.layer = layer; return g; }
    /// <summary>
    /// Places an object at local x 0, y 0.5 and the given z.
    /// </summary>
    static GameObject at(GameObject g, float z) { g.transform.localPosition = new Vector3(0f, 0.5f, z); return g; }
    static void label(Transform parent, string name, string text) { add<TextMesh>(name, parent).text = text; }
    static Material mat(string name) { return new Material((Shader)null) { name = name }; }
    /// <summary>
    /// fill runs on the object before it leaves roots, so build's last loop does not pass it again;
    /// the caller gets what Host.asPrefab returns.
    /// </summary>
    static GameObject prefab(GameObject g) { SceneFiller.fill(g); roots.Remove(g); return Host.asPrefab(g); }
    /// <summary>
    /// GetField finds instance fields public or not. A wrong name makes it return null, and
    /// SetValue then throws.
    /// </summary>
    static void set(object o, string field, object value) { o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value); }

    internal static GameObject go(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        // Parentless objects are recorded as roots. With false, the child keeps its local values,
        // so positions set afterwards are relative to the parent.
        if (parent != null) g.transform.SetParent(parent, false); else roots.Add(g);
        return g;
    }
    internal static GameObject ui(string name, Transform parent)
    {
        GameObject g = go(name, parent);
        // Adding a RectTransform puts it in place of the plain Transform, so the object can be
        // laid out as UI.
        g.AddComponent<RectTransform>();
        return g;
    }
    internal static GameObject tagged(string name, string tag, Transform parent) { GameObject g = go(name, parent); g.tag = tag; return g; }
    internal static T add<T>(string name, Transform parent) where T : Component { return go(name, parent).AddComponent<T>(); }
    /// <summary>
    /// Names are suffixed 0 to n-1, so gos("Pack", 4, …) gives Pack0 to Pack3.
    /// </summary>
    internal static GameObject[] gos(string name, int n, Transform parent) { return Enumerable.Range(0, n).Select(i => go(name + i, parent)).ToArray(); }
    /// <summary>
    /// Each of the n new objects gets one T; the array keeps the same order.
    /// </summary>
    internal static T[] kids<T>(string name, int n, Transform parent) where T : Component { return gos(name, n, parent).Select(g => g.AddComponent<T>()).ToArray(); }
}

/// <summary>A click listener kept by the scene: unlike a listener added in code it survives Instantiate, calling method on target.</summary>
public class ClickCall : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;

    /// <summary>
    /// The listener reads target and method at click time, and SendMessage calls that method on
    /// target's object by name.
    /// </summary>
    void Awake() { GetComponent<Button>().onClick.AddListener(() => target.SendMessage(method)); }
}
