/*
 * Plays the level from BuildLevel to a win, a loss and a detached pod, and checks the PlayerPrefs
 * keys left behind: the planet-and-level key marks an unlock and holds progress, and the .hiscore
 * suffix holds the best score.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class LevelTests : LevelTest
{
	/// <summary>
	/// Expects LoadScores to fill the board at once; -1 means nothing was reported.
	/// </summary>
	static long Reported()
	{
		ILeaderboard board = Social.CreateLeaderboard();
		board.id = "total";
		board.LoadScores(ok => { });
		return board.scores.Length > 0 ? board.scores[0].value : -1;
	}

	[Fact]
	public void ShipBringsThePodThroughTheWarpzoneAndWinsTheLevel()
	{
		string hiscoreLevel = null;
		Scene(BuildLevel, "planet1level1");
		Game.LevelHiscore += level => hiscoreLevel = level;
		Social.localUser.Authenticate(ok => { });
		Steps(1);
		Player.LocalPlayer.AddPoints(300);

		// Reaching the warp zone without the pod must not win: the ship survives and victory stays
		// shut.
		ship.transform.position = warp.transform.position;
		Steps(2);
		Assert.True(ship);
		Assert.False(IsOpen(overlay.victory));

		ship.transform.position = pod.transform.position;
		Steps(1);
		Assert.True(pod.IsAttachedTo(ship));
		ship.transform.position = warp.transform.position;
		Steps(2);

		Assert.False(ship);
		Assert.False(pod);
		Assert.True(IsOpen(overlay.victory));
		Assert.Equal("300", overlay.hiscore.text);
		Assert.Equal(300, Game.GetLevelHiscore(1, 1));
		Assert.Equal(100, Game.GetLevelProgress(1, 1));
		Assert.True(PlayerPrefs.HasKey("planet1level2"));
		Assert.Equal("planet1level1", hiscoreLevel);
		Assert.Equal(300, Reported());
	}

	[Fact]
	public void ShipDestroyedLosesTheLevelOnce()
	{
		int lost = 0;
		Scene(BuildLevel);
		Game.GameLost += g => lost++;
		Steps(1);
		// Health 100 minus 60 leaves 40, so no defeat yet; the second hit and Die both end the
		// ship, but GameLost must fire once.
		ship.Damage(60, null);
		Steps(1);
		Assert.False(IsOpen(overlay.defeated));
		ship.Damage(60, null);
		ship.Die(null);
		Steps(1);
		Assert.True(IsOpen(overlay.defeated));
		Assert.Equal(1, lost);
		Assert.False(PlayerPrefs.HasKey("planet1level1"));
	}

	[Fact]
	public void PodDetachesWhenTheShipIsHit()
	{
		Scene(BuildLevel);
		Steps(1);
		ship.transform.position = pod.transform.position;
		Steps(1);
		Tractor beam = (Tractor)Object.FindObjectOfType(typeof(Tractor));
		Assert.NotNull(beam);
		// Even 1 damage drops the pod and destroys the beam; an attached ship destroyed outright
		// leaves the hinge on the dummy anchor.
		ship.Damage(1, null);
		Steps(1);
		Assert.False(pod.IsAttachedTo(ship));
		Assert.False(beam);
		pod.Attach(ship);
		Object.Destroy(ship.gameObject);
		Steps(2);
		Assert.Same(pod.dummy, pod.GetComponent<HingeJoint>().connectedBody);
	}

	[Fact]
	public void HiscoreIsKeptOnlyWhenHigherAndProgressIsNotLost()
	{
		// 500 beats this run's 300, so no event and no report, though the overlay shows 300; level
		// 2 keeps its 100.
		PlayerPrefs.SetInt("planet1level1.hiscore", 500);
		PlayerPrefs.SetInt("planet1level2", 100);
		bool hiscore = false;
		Scene(BuildLevel, "planet1level1");
		Game.LevelHiscore += level => hiscore = true;
		Steps(1);
		Player.LocalPlayer.AddPoints(300);
		BringPodThroughWarp();

		Assert.Equal(500, Game.GetLevelHiscore(1, 1));
		Assert.False(hiscore);
		Assert.Equal(-1, Reported());
		Assert.Equal(100, Game.GetLevelProgress(1, 2));
		Assert.Equal("300", overlay.hiscore.text);
	}

	[Fact]
	public void LastLevelOfAPlanetUnlocksTheNextPlanet()
	{
		Scene(BuildLevel, "planet1level2");
		// numLevels 2 makes level 2 the last, so its next name is the planet itself.
		game.levelID = 2;
		Assert.Equal("planet2", game.NextLevelName());
		game.levelID = 1;
		Assert.Equal("planet1level2", game.NextLevelName());
		game.levelID = 2;
		Steps(1);
		BringPodThroughWarp();
		Assert.True(PlayerPrefs.HasKey("planet2level1"));
		Assert.False(PlayerPrefs.HasKey("planet1level3"));
	}

	[Fact]
	public void TotalScoreAddsTheHiscoresOfUnlockedLevels()
	{
		PlayerPrefs.SetInt("planet1level1", 100);
		PlayerPrefs.SetInt("planet1level1.hiscore", 100);
		PlayerPrefs.SetInt("planet1level2", 0);
		PlayerPrefs.SetInt("planet1level2.hiscore", 50);
		PlayerPrefs.SetInt("planet1level4", 100);
		PlayerPrefs.SetInt("planet1level4.hiscore", 1000);
		PlayerPrefs.SetInt("planet2level1", 0);
		PlayerPrefs.SetInt("planet2level1.hiscore", 7);
		PlayerPrefs.SetInt("planet4level1.hiscore", 1000);
		// 100 + 50 + 7 = 157: level 2 counts at progress 0, planet4level1 lacks its key, and
		// planet1level4's 1000 is excluded despite its key.
		Assert.Equal(157, Game.CalcTotalScore());
	}
}
