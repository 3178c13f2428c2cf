/*
 * Ends a level on whichever comes first for the ship. Its death opens the defeated window; passing
 * an exit stores the level's results and opens the victory window. Start hooks both static events,
 * binds the ship to the local player and wipes the score before raising GameStarted, and OnDestroy
 * unhooks them. Results go to PlayerPrefs under keys such as "planet1level2", and a key being
 * present marks that level as unlocked.
 */
using UnityEngine;

/**
 * The level controller: joins the ship to the local player, wins the level when the ship
 * passes an exit and loses it when the ship dies. Keeps each level's hiscore and progress
 * in PlayerPrefs and unlocks the next level.
 */
public class Game : MonoBehaviour {

	public bool debug = false;

	public int planetID = 1;
	public int levelID = 1;
	public int numLevels = 1; // how many levels this planet has

	public Ship ship;
	public OverlayCamera overlay;
	public string leaderboardID;

	public delegate void GameStartedHandler(Game game, int planet, int level);
	public static event GameStartedHandler GameStarted;

	public delegate void GameLostHandler(Game game);
	public static event GameLostHandler GameLost;

	public delegate void GameWonHandler(Game game);
	public static event GameWonHandler GameWon;

	public delegate void LevelHiscoreHandler(string level);
	public static event LevelHiscoreHandler LevelHiscore;

	/// <summary>
	/// Makes only the first ship death or exit pass count; any later one returns at once.
	/// </summary>
	private bool over;

	void Start() {
		Actor.ActorDied += OnActorDied;
		Exit.ExitPassed += OnExitPassed;

		Player.LocalPlayer.Actor = ship;
		Player.LocalPlayer.WipeScore();

		if (debug)
			Debug.Log(name + ".Start() planet " + planetID + " level " + levelID);

		if (GameStarted != null) {
			GameStarted(this, planetID, levelID);
		}
	}

	void OnDestroy() {
		// The events are static, so without this a destroyed Game would keep being called.
		Actor.ActorDied -= OnActorDied;
		Exit.ExitPassed -= OnExitPassed;
	}

	void OnActorDied(Actor a, Actor killedBy, int points) {
		if (over || a != ship)
			return;
		over = true;

		if (debug)
			Debug.Log(name + ": level lost");

		if (GameLost != null) {
			GameLost(this);
		}
		overlay.defeated.Open();
	}

	void OnExitPassed(Exit exit, Actor a) {
		if (over || a != ship)
			return;
		over = true;

		int score = Player.LocalPlayer.Score;
		string level = LevelKey(planetID, levelID);

		if (debug)
			Debug.Log(name + ": level won with " + score);

		// An unset hiscore reads as 0, so a first win with a positive score stores it.
		if (score > GetLevelHiscore(planetID, levelID)) {
			PlayerPrefs.SetInt(level + ".hiscore", score);
			if (LevelHiscore != null) {
				LevelHiscore(Application.loadedLevelName);
			}
		}
		// Progress 100 marks the won level as done.
		PlayerPrefs.SetInt(level, 100);

		// On planet 1 with numLevels 3, level 2 unlocks planet1level3 and level 3 unlocks
		// planet2level1. A key that already exists keeps its progress.
		string next = levelID < numLevels ? LevelKey(planetID, levelID + 1) : LevelKey(planetID + 1, 1);
		if (!PlayerPrefs.HasKey(next))
			PlayerPrefs.SetInt(next, 0);

		Social.ReportScore(CalcTotalScore(), leaderboardID, delegate(bool success) {
			if (debug)
				Debug.Log(name + ": total score reported, success=" + success);
		});

		if (GameWon != null) {
			GameWon(this);
		}
		overlay.victory.Open();
		overlay.hiscore.text = score.ToString();
	}

	public string NextLevelName() {
		if (levelID < numLevels)
			return LevelKey(planetID, levelID + 1);
		// After the last level this gives only the planet, such as "planet2", not the key that a
		// win unlocks.
		return "planet" + (planetID + 1);
	}

	public static int GetLevelHiscore(int planet, int level) {
		return PlayerPrefs.GetInt(LevelKey(planet, level) + ".hiscore");
	}

	public static int GetLevelProgress(int planet, int level) {
		return PlayerPrefs.GetInt(LevelKey(planet, level));
	}

	// adds the hiscores of every unlocked level
	public static int CalcTotalScore() {
		int total = 0;
		// Each loop stops at the first missing key, so only levels unlocked in an unbroken run
		// from 1 are counted.
		for (int p = 1; PlayerPrefs.HasKey(LevelKey(p, 1)); p++) {
			for (int l = 1; PlayerPrefs.HasKey(LevelKey(p, l)); l++) {
				total += GetLevelHiscore(p, l);
			}
		}
		return total;
	}

	private static string LevelKey(int planet, int level) {
		return "planet" + planet + "level" + level;
	}
}
