/*
 * Static store of game state: the level table, the current level, saved results and ghost tracks,
 * and star and cup totals. loadData reads the save files, shares the results dictionary with
 * playerData, and asks the server for an id or a rank. checkLevelResult records a finished race:
 * it updates the best time, ghost and totals, saves, and sends good results. Race times are
 * counted in fixed-update frames, and the helpers convert between frames and m:ss.hh text using
 * fps and ifps. getLevelAvailability and the unlock helpers work out from stored stars which
 * levels are open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;

public class Globals : MonoBehaviour {
	/// <summary>
	/// Set when the cinematic camera was opened in free mode; CameraSwitcher then ignores
	/// cinemaOff.
	/// </summary>
	public static bool freeCams = false;
	/// <summary>
	/// Fixed-update steps per second, and seconds per step below; Game.Awake replaces these
	/// defaults from Time.fixedDeltaTime.
	/// </summary>
	public static int fps = 60;
	public static float ifps = 1f/60f;
	public static bool timeRefine = true;
	public static int totalStars = 0;
	public static int totalCups = 0;
	/// <summary>
	/// Stars per chapter, indexed by chapter number minus one; island entries add to their chapter
	/// as well.
	/// </summary>
	public static int[] starsInChapters = new int[5];
	/// <summary>
	/// Last player camera view, "back" or "seat"; it is saved in playerData.cam.
	/// </summary>
	public static string playerCam = "back";
	public static int chapter = 0;
	public static Game game;

	public static CarController playerCar;
	/// <summary>
	/// When set, chapter indexes 2 and 3 need 999 stars, and Game.nextLevel stops after entry 23.
	/// </summary>
	public static bool dv = true;

	public static int levelsInChapter = 12;
	/// <summary>
	/// In each entry, times holds the thresholds for one, two and three stars, strictest last. ind
	/// is the position within the chapter, type 1 marks island levels, which unlock in their own
	/// sequence, and v is sent along with results.
	/// </summary>
	public static LevelData[] levels = new LevelData[]{
		new LevelData{
			model = "LevelFirst",
			times = new string[]{"0:12.00", "0:11.00", "0:10.00"},
			ind = 1,
			chapter = 1,
		},
		new LevelData{
			model = "2Turns",
			times = new string[]{"0:14.00", "0:13.00", "0:12.00"},
			ind = 2,
			chapter = 1
		},
		new LevelData{
			model = "Jump4",
			times = new string[]{"0:14.00", "0:13.00", "0:12.00"},
			ind = 3,
			chapter = 1
		},
		new LevelData{
			model = "Chain1",
			times = new string[]{"0:33.00", "0:30.00", "0:29.00"},
			ind = 4,
			chapter = 1
		},
		new LevelData{
			model = "Choose2",
			times = new string[]{"0:16.00", "0:15.00", "0:14.00"},
			ind = 5,
			chapter = 1
		},
		new LevelData{
			model = "Dog_v2",
			times = new string[]{"0:22.00", "0:17.00", "0:16.00"},
			ind = 6,
			chapter = 1,
			v = 3
		},
		new LevelData{
			model = "Dol_v2",
			times = new string[]{"0:13.00", "0:12.00", "0:11.00"},
			ind = 7,
			chapter = 1
		},
		new LevelData{
			model = "Chain2",
			times = new string[]{"0:45.00", "0:42.00", "0:41.00"},
			ind = 8,
			chapter = 1,
			v = 3
		},
		new LevelData{
			model = "Dang1",
			times = new string[]{"0:16.00", "0:15.00", "0:14.00"},
			ind = 9,
			chapter = 1
		},
		new LevelData{
			model = "Dang2",
			times = new string[]{"0:14.00", "0:13.00", "0:12.00"},
			ind = 10,
			chapter = 1
		},
		new LevelData{
			model = "Back1",
			times = new string[]{"0:14.00", "0:13.00", "0:12.00"},
			ind = 11,
			chapter = 1
		},
		new LevelData{
			model = "Chain3",
			times = new string[]{"0:39.00", "0:38.00", "0:37.00"},
			ind = 12,
			chapter = 1
		},
		new LevelData{
			model = "DynLevel2",
			times = new string[]{"0:10.00", "0:9.50", "0:9.00"},
			ind = 1,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel1",
			times = new string[]{"0:18.00", "0:17.00", "0:16.00"},
			ind = 2,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel3",
			times = new string[]{"0:12.00", "0:11.00", "0:10.00"},
			ind = 3,
			chapter = 2
		},
		new LevelData{
			model = "DChain1",
			times = new string[]{"0:30.00", "0:28.00", "0:27.00"},
			ind = 4,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel4",
			times = new string[]{"0:10.00", "0:08.00", "0:07.50"},
			ind = 5,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel5",
			times = new string[]{"0:10.00", "0:09.00", "0:08.50"},
			ind = 6,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel6",
			times = new string[]{"0:20.00", "0:17.00", "0:16.00"},
			ind = 7,
			chapter = 2
		},
		new LevelData{
			model = "DChain2",
			times = new string[]{"0:30.00", "0:27.00", "0:26.00"},
			ind = 8,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel7",
			times = new string[]{"0:25.00", "0:23.00", "0:22.50"},
			ind = 9,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel8",
			times = new string[]{"0:23.00", "0:21.00", "0:20.00"},
			ind = 10,
			chapter = 2
		},
		new LevelData{
			model = "DynLevel9",
			times = new string[]{"0:15.00", "0:12.00", "0:11.00"},
			ind = 11,
			chapter = 2
		},
		new LevelData{
			model = "DChain3",
			times = new string[]{"0:50.00", "0:47.00", "0:46.00"},
			ind = 12,
			chapter = 2
		},
		new LevelData{
			model = "Island1_1",
			times = new string[]{"0:15.00", "0:14.00", "0:13.50"},
			ind = 1,
			chapter = 1,
			type = 1
		},
		new LevelData{
			model = "Island1_2",
			times = new string[]{"0:30.00", "0:25.00", "0:23.00"},
			ind = 2,
			chapter = 1,
			type = 1
		},
		new LevelData{
			model = "Island1_3",
			times = new string[]{"0:38.00", "0:35.00", "0:33.00"},
			ind = 3,
			chapter = 1,
			type = 1
		},
		new LevelData{
			model = "Island3_1",
			times = new string[]{"0:12.00", "0:10.00", "0:09.00"},
			ind = 1,
			chapter = 2,
			type = 1
		},
		new LevelData{
			model = "Island3_2",
			times = new string[]{"0:32.00", "0:29.00", "0:27.00"},
			ind = 2,
			chapter = 2,
			type = 1
		},
		new LevelData{
			model = "Island3_3",
			times = new string[]{"0:45.00", "0:37.00", "0:35.00"},
			ind = 3,
			chapter = 2,
			type = 1
		}
	};
	/// <summary>
	/// Results keyed by level model name. After loadData this is the same dictionary object as
	/// playerData.results.
	/// </summary>
	static Dictionary<string, Result> results = new Dictionary<string, Result>();
	static PlayerData playerData = new PlayerData();
	public static int cLevel = 0;
	internal static LevelData currentLevel{
		get { return levels[cLevel]; }
	}
	/// <summary>
	/// Data of the most recent race; Game.onFinish reads its time and stars.
	/// </summary>
	public static LastRace lastRace = new LastRace{
		time = -1, bestTime = -1, oldStars = 0, stars = 0, pit = false
	};

	public static bool cupEnabled = false;
	static int prevTotalCups = 0;
	/// <summary>
	/// Ghost tracks as point lists for replay, and the same tracks as flat float arrays for the
	/// ghost file.
	/// </summary>
	static GhostsData ghostsData = new GhostsData();
	static Dictionary<string, float[]> ghostsForSave = new Dictionary<string, float[]>();

	/// <summary>
	/// The level whose result is being sent, so onSendResult can ask for that level's leaderboard.
	/// </summary>
	static string requestingLevel;

	/*
	 * utils
	 */

	public static LevelData getLevelDataByInd(int ind) {
		return levels[ind];
	}
	public static LevelData getLevelData(int ind) {
		return levels[ind];
	}
	public static void tutorialDone() {
		playerData.tut = true;
		savePlayerData();
	}
	public static bool isTutorialDone() {
		return playerData.tut;
	}
	/// <summary>
	/// Counts a try and remembers the level but does not save; the next savePlayerData call writes
	/// both.
	/// </summary>
	public static void addTry() {
		playerData.tries = playerData.tries + 1;
		playerData.lastPlayed = cLevel;
	}
	public static int getTries() {
		return playerData.tries;
	}
	internal static void savePlayerData() {
		Saver.saveUserToFile(playerData);
	}
	public static void loadData() {
		// Each saved ghost array is turned back into a GhostTrack list of points.
		playerData = Saver.loadUserFromFile();
		ghostsForSave = Saver.loadGhostFromFile();
		ghostsData = new GhostsData();

		foreach(KeyValuePair<string, float[]> entry in ghostsForSave){
			ghostsData.data[entry.Key] = new GhostTrack();
			ghostsData.data[entry.Key].setRaw(entry.Value);
		}
		
		// results now refers to playerData's own dictionary, so later changes to it are saved with
		// playerData.
		results = playerData.results;
		cLevel = playerData.lastPlayed;
		playerCam = playerData.cam;
		Debug.Log("UID " + playerData.uid);
		Sender.uid = playerData.uid;
		Sender.sosingle.addk("YOUR_SECRET_KEY");
		// The default uid means there is no server id yet, so one is requested; otherwise the
		// player's rank is fetched.
		if (playerData.uid == "slow_user"){
			Sender.newUser(onGetUid);
		} else {
			Sender.getRank(onGetRank);
		}
		recountCollectables();
		Settings.setData(playerData.settings);
		GPInput.init();

		game.gui.updateValues();

		//apply skins
		game.gui.garage.setSkin(playerData.color, playerData.mod);

		// A star on the last table entry enables the cup.
		if(getLevelStars(levels.Length - 1) > 0){
			cupEnabled = true;
		}

		updateTotalStars();

		// Reset after updateTotalStars, which raises this flag whenever the cup count rises, so
		// loading saved cups does not trigger it.
		AutoFPCam.watchThis = false;
	}
	internal static void onGetUid(string id, bool error){
		// On success the new id is saved at once, so it is reused on the next run.
		if(error){
			Debug.Log("id failed");
		} else {
			Debug.Log("id " + id);
			Sender.uid = id;
			playerData.uid = id;
			savePlayerData();
		}
	}
	private static void onGetRank(string res, bool error){
		if(!error){
			game.gui.setRank(res);
		}
	}
	/// <summary>
	/// Removes one level's stored result and ghost in memory only; nothing is saved here.
	/// </summary>
	internal static void resetResultsForTesting(string lvl){
		results.Remove(lvl);
		ghostsData.data.Remove(lvl);
	}
	private static void updateTotalStars(){
		for(int i=0; i<starsInChapters.Length; i++){
			starsInChapters[i] = 0;
		}
		totalStars = 0;
		totalCups = 0;
		for(int i=0; i < levels.Length; i++){
			int stars = Globals.getLevelStars(i);
			// A pit three-star result (4) counts as one cup and as three stars. Example: levels
			// rated 4, 3 and 1 give totalStars 7 and totalCups 1.
			if(stars == 4){
				totalCups++;
				stars = 3;
			}
			starsInChapters[levels[i].chapter - 1] += stars;
			totalStars += stars;
		}

		game.scene.panelWheels.updatePanel();

		// watchThis is raised only when the cup count is higher than at the previous recount.
		if(totalCups > prevTotalCups) {
			AutoFPCam.watchThis = true;
		}
		prevTotalCups = totalCups;
	}
	/*
	 * /utils
	 */

	public static void saveOpts(){
		playerData.cam = playerCam;
		playerData.settings = Settings.getData();

		savePlayerData();
	}
	public static void saveGarage(){
		playerData.color = Garage.confirmedColor;
		playerData.mod = Garage.confirmedMod;
		savePlayerData();
		Debug.Log("SAVE GARAGE " + Garage.confirmedColor + ", " + Garage.confirmedMod);
	}

	public static void checkLevelResult(float time, bool pit, List <GhostPoint> track) {
		//should call it before any data has been changed
		lastRace.oldStars = getLevelStars();
		lastRace.pit = pit;

		string level = levels[cLevel].model;

		requestingLevel = level;

		//public rating check
		if(!results.ContainsKey(level)){
			// A level with no result gets an empty one, and bestTime starts very large so any time
			// beats it.
			initResult(level);
			lastRace.bestTime = ConstStorage.VERY_BIG_TIME;
		} else {
			lastRace.bestTime = results[level].time;
		}

		// Without racePit, getLevelStars returns 3 for a top time, so pit is stored only on
		// three-star runs.
		if(pit && getLevelStars(-1, time) == 3){
			results[level].pit = true;			
		}

		float thisLevelTime = getLevelTime();
		// An unfinished level stores EMPTY_TIME, which is treated as a very large time so the
		// first finish always counts as a best.
		if(thisLevelTime == LevelData.EMPTY_TIME){ thisLevelTime = ConstStorage.VERY_BIG_TIME; }

		if(time < thisLevelTime){
			lastRace.bestTime = time;
			results[level].time = time;
			// On a new best, the old ghost is replaced with copies of this race's points, and then
			// all ghosts are rewritten to file.
			if(!ghostsData.data.ContainsKey(level)){ ghostsData.data[level] = new GhostTrack(); }
			if(ghostsData.data[level].track == null){ ghostsData.data[level].track = new List<GhostPoint>(); } else { ghostsData.data[level].track.Clear(); }

			track.ForEach((item) => {
				ghostsData.data[level].track.Add(new GhostPoint(item));
			});

			Debug.Log("Ghost lenght are " + ghostsData.data[level].track.Count);
			ghostsForSave[level] = ghostsData.data[level].getRaw();
			Saver.saveGhostToFile(ghostsForSave);
		}

		updateTotalStars();

		playerData.results = results;
		savePlayerData();
		//should call it after any data has been changed
		lastRace.time = time;
		lastRace.stars = getLevelStars(-1, time, pit);

		// Only levels whose stored result rates three stars or more are sent, with the ghost as
		// comma-joined two-decimal values.
		if(getLevelStars() > 2){
			Sender.sendResult(level, time, levels[cLevel].v, string.Join(",", GhostTrack.toStr(track)), onSendResult);
		}
		// Finishing the last table entry with stars enables the cup.
		if(cLevel == (levels.Length - 1) && lastRace.stars > 0){
			cupEnabled = true;
		}

	}
	private static void onSendResult(string res = "", bool error = false){
		Debug.Log("res: " + res);
		// The send callback carries no level, so requestingLevel names the leaderboard to fetch.
		Sender.getTop(requestingLevel, onGetTop);
	}
	private static void onGetTop(string res, bool error){
		if(!error){
			Top.setTopData(res);
			game.gui.showTop();
		} else {
			Debug.Log("can't get top");
		}
	}

	private static void initResult(string level){
		results[level] = new Result{
			time = LevelData.EMPTY_TIME,
			pit = false,
			collected = false
		};
	}

	/*
	collectables
	*/
	internal static void collectHere() {
		string level = levels[cLevel].model;
		if(!results.ContainsKey(level)){
			initResult(level);
		}
		results[level].collected = true;
		// Saved through saveOpts, which writes playerData; the flag goes with it because results
		// shares playerData's dictionary.
		saveOpts();
		recountCollectables();
	}
	private static void recountCollectables(){
		collected = 0;

		foreach(KeyValuePair<string, Result> entry in results){
			if(results[entry.Key].collected){
				collected++;
			}

		}
	}
	internal static bool isCollectedHere(int ind =-1) {
		if(ind == -1){ ind = cLevel; }
		if(ind >= levels.Length){ return false; }
		string level = levels[ind].model;
		return results.ContainsKey(level) && results[level].collected;
	}
	/// <summary>
	/// Clears the flags in memory only; they are written on the next save of playerData.
	/// </summary>
	internal static void resetCollectables(){
		foreach(KeyValuePair<string, Result> entry in results){
			results[entry.Key].collected = false;
		}
		collected = 0;
	}
	internal static bool isChapterComplete(int ind){
		// Checks the last entry of the chapter. Example: ind 1 checks entry 11.
		return getLevelStars(ind * levelsInChapter - 1) > 0;
	}
	public static float getLevelTime(string level = "") {
		// An empty name means the current level.
		if(level == string.Empty){
			level = levels[cLevel].model;
		}
		if(results.ContainsKey(level)){
			return results[level].time;
		}
		return LevelData.EMPTY_TIME;
	}
	public static List<GhostPoint> getLevelGhost(string level = "") {
		if(level == string.Empty){
			level = levels[cLevel].model;
		}
		if(ghostsData.data.ContainsKey(level)){
			// Returns the stored list itself, or null when the level has no ghost.
			return ghostsData.data[level].track;
		}
		return null;
	}
	/// <summary>
	/// Passing raceTime rates that time instead of the stored one. Returns 0 to 3, or 4 for a 3-star
	/// time with the pit flag; 0 for a stored result with no time yet (a leaf on an unfinished level).
	/// Example: with thresholds 12/11/10 s at 60 fps (720/660/600 frames), 650 frames gives 2 stars.
	/// </summary>
	public static int getLevelStars(int ind = -1, float raceTime = -1, bool racePit = false) {
		if(ind == -1){ ind = cLevel; }



		if(levels.Length <= ind){ return 0; }
		// A level with no stored result rates 0 even when a race time is passed, which is why
		// checkLevelResult creates a result first.
		if(!results.ContainsKey(levels[ind].model)){ return 0; }
		float[] times = new float[3];
		bool pit = racePit;
		float userTime = raceTime;
		if(userTime == -1) {
			userTime = results[levels[ind].model].time;
			pit = results[levels[ind].model].pit;
			if(userTime == LevelData.EMPTY_TIME){ return 0; }
		}
		for(int i = 0; i < 3; i++){
			// Thresholds are converted to frames. Example: "0:11.00" at 60 fps is 660 frames.
			times[i] = ftimeToFrames(levels[ind].times[i]);
		}
		
		// A time slower than the one-star threshold gives 0, and a time exactly on a threshold
		// earns that threshold's stars.
		if(userTime > times[1] && userTime <= times[0]) return 1;
		if(userTime > times[2] && userTime <= times[1]) return 2;
		if(userTime <= times[2]) { if(pit) return 4; else return 3; }
		return 0;

		
	}
	public static bool getLevelAvailability(int ind = -1) {
		if(ind == -1){ ind = cLevel; }
		if(ind >= levels.Length){ return false; }

		// Island levels unlock in order: the first is open, and each later one needs a star on the
		// previous table entry.
		if(levels[ind].type == 1){ //island
			if(levels[ind].ind == 1){
				return true;
			}
			if(levels[ind].ind > 1 && getLevelStars(ind - 1) > 0){
				return true;
			}
			return false;
		}
		
		// Every fourth entry is a boss that needs a star on each of the three entries before it.
		// Example: entry 7 needs entries 4, 5 and 6.
		if((ind + 1) % 4 == 0 && levels[ind].type == 0){ //boss
			bool canUnlockFight = true;
			for(int i = (ind - 3); i < ind;i++){
				if(getLevelStars(i) == 0){
					canUnlockFight = false;
					break;
				}
			}
			return canUnlockFight;
		}
		
		// Other levels depend on the boss that ends the previous block of four. Example: entry 5
		// uses entry 3.
		int block = Mathf.FloorToInt(ind / 4f);
		int prevBossInd = block * 4 - 1;
		// In the first block, entry 0 is always open, and entries 1 and 2 need a star on entry 0.
		if(prevBossInd < 0){
			if(ind == 0){
				return true;
			} else if(getLevelStars(0) == 0){
				return false;
			}
		}
		// Once the chapter's star requirement is met, its levels with ind 1 to 3 open without the
		// boss.
		if(getChapterUnlockStars(levels[ind].chapter - 1) <= 0 && levels[ind].ind < 4){
			return true;
		}
		if(getLevelStars(prevBossInd) == 0){
			return false;
		}
		return true;
	}
	public static int getLevelUnlockStars(int ind = -1){
		if(ind == -1){ ind = cLevel; }
		if(levels.Length <= ind){ return -1; }
		// Example: entry 5 in chapter 1 with 3 total stars needs 1*5-3 = 2 more; the result never
		// goes below 0.
		int stars = levels[ind].chapter * ind - totalStars;
		if(stars < 0){ stars = 0; }
		return stars;
	}
	public static int getChapterStars(int ind){
		return starsInChapters[ind];
	}
	/// <summary>
	/// Remaining stars needed to open a chapter by zero-based index, negative once passed. Index 1
	/// needs 21 total stars; with dv set, indexes 2 and 3 need 999, otherwise 42 and 63.
	/// </summary>
	public static int getChapterUnlockStars(int ind){
		if(ind == 0){ 
			return 0; 
		} else if(ind == 1) {
			return 21 - totalStars;
		} else {
			if(dv){
				if(ind == 2){ return 999; }
				if(ind == 3){ return 999; }
			} else {
				if(ind == 2){ return 42 - totalStars; }
				if(ind == 3){ return 63 - totalStars; }
			}
		}
		return 0;
	}

	/// <summary>
	/// Parses m:ss.hh into whole frames rounded down, and "-:--" gives -1. Example: "0:12.50" at 60
	/// fps is (0 + 12 + 0.5) * 60 = 750.
	/// </summary>
	public static int timeToFrames(string time){
		if(time == "-:--") { return -1; }
		int doubledot = time.IndexOf(":");
		int dot = time.IndexOf(".");
		int min = int.Parse(time.Substring(0, doubledot));
		int sec = int.Parse(time.Substring(doubledot + 1, dot - doubledot - 1));
		int hundredths = int.Parse(time.Substring(dot + 1));
		return Mathf.FloorToInt((min * fps + sec + hundredths / 100f) * fps);
	}
	/// <summary>
	/// The same parse without rounding, so the result can be fractional.
	/// </summary>
	public static float ftimeToFrames(string time){
		if(time == "-:--") { return -1; }
		int doubledot = time.IndexOf(":");
		int dot = time.IndexOf(".");
		int min = int.Parse(time.Substring(0, doubledot));
		int sec = int.Parse(time.Substring(doubledot + 1, dot - doubledot - 1));
		int hundredths = int.Parse(time.Substring(dot + 1));
		return ((min * fps + sec + hundredths / 100f) * fps);
	}
	/// <summary>
	/// Example: 650 frames at 60 fps is 10.833 s, shown as 0:10.83 because hundredths are
	/// truncated.
	/// </summary>
	public static string framesToTime(int frames){
		if(frames == LevelData.EMPTY_TIME || frames == ConstStorage.VERY_BIG_TIME) { return "-:--.--"; }
		float sec = frames * ifps;
		string msecStr;
		float msec = Mathf.Floor(100f * sec) % 100f;
		msecStr = msec.ToString("F0");
		if(msecStr.Length == 1){ msecStr = "0" + msecStr; }
		string intsecStr = ((int)(sec % fps)).ToString();
		if(intsecStr.Length == 1){ intsecStr = "0" + intsecStr; }
		int minutes = Mathf.FloorToInt(sec / fps);
		return minutes + ":" + intsecStr + "." + msecStr;
	}
	/// <summary>
	/// Shows thousandths. Example: 650 frames at 60 fps gives 0:10.833.
	/// </summary>
	public static string fframesToTime(float frames){
		if(frames == LevelData.EMPTY_TIME || frames == ConstStorage.VERY_BIG_TIME) { return "-:--.--"; }
		// Rounded to thousandths first, so a fraction near 1 carries into the seconds.
		float sec = Mathf.Round(1000.0f * frames * ifps) / 1000.0f;
		string msecStr;
		float msec = Mathf.Round(1000.0f * sec) % 1000;
		msecStr = msec.ToString();
		if(msecStr.Length == 1){ msecStr = "00" + msecStr; }
		if(msecStr.Length == 2){ msecStr = "0" + msecStr; }
		string intsecStr = ((int)(sec % fps)).ToString();
		if(intsecStr.Length == 1){ intsecStr = "0" + intsecStr; }
		int minutes = Mathf.FloorToInt(sec / fps);
		return minutes + ":" + intsecStr + "." + msecStr;
	}
	/// <summary>
	/// Returns minutes, seconds and hundredths, or all zeros for empty and very large times.
	/// Example: 650 frames at 60 fps gives 0, 10, 83.
	/// </summary>
	public static int[] framesToTimeArray(float frames){
		int[] timeArray = new int[3];
		if(frames == LevelData.EMPTY_TIME || frames == ConstStorage.VERY_BIG_TIME) {
			return timeArray;
		}
		float sec = frames * ifps;
		timeArray[2] = Mathf.FloorToInt(100.0f * sec % 100);
		timeArray[1] = Mathf.FloorToInt(sec % fps);
		timeArray[0] = Mathf.FloorToInt(sec / fps);
		return timeArray;
	}

	internal static int paintEvery = 3;
	internal static int collected = 0;
	public static string traceColor = "green";
	/// <summary>
	/// Every part, the first included, is preceded by a comma. Example: trace("a", "b") logs
	/// &lt;color=green&gt;, a, b&lt;/color&gt;.
	/// </summary>
	public static void trace(params string[] strs){
		string res = "<color=" + traceColor + ">";
		foreach (string str in strs) {
			res += ", " + str;
		}
		res += "</color>";
		Debug.Log(res);
	}

	// Use this for initialization
	void Start () {		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
