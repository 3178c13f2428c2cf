/*
 * Builds a scene with a leaderboard viewer or an achievements viewer, fed by a social service that
 * reads a tab-separated store file and signs in as u4. Each test steps the engine and checks the
 * text the viewers write into their text meshes. Store must run before Scene so the file and the
 * registered flag exist when the service starts. The static viewer lets Row read the current page
 * during the leaderboard test.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SocialTests : EngineTest
{
	/// <summary>
	/// Static because the static Row helper reads it; the leaderboard test assigns it during its
	/// scene setup.
	/// </summary>
	static LeaderboardViewer viewer;

	static TextMesh[] Texts(string name, float x)
	{
		// Each column gets three meshes, so a leaderboard page shows three entries, with row i at
		// y = -i. Starting every mesh at "loading" lets a test see which meshes the viewer never
		// overwrote.
		TextMesh[] texts = new TextMesh[3];
		for (int i = 0; i < 3; i++) {
			texts[i] = Make<TextMesh>(name + i, new Vector3(x, -i, 0));
			texts[i].gameObject.AddComponent<MeshRenderer>();
			texts[i].text = "loading";
		}
		return texts;
	}

	// the service's store: seven players with their scores, and Eve's achievements
	void Store()
	{
		Directory.CreateDirectory(folder);
		// Seven user lines, seven score lines and two achievement lines make sixteen. Scores fall
		// by 100 from 1000, so u0 ranks first with 1000 and u4 ranks fifth with 600.
		string[] lines = new string[16];
		for (int i = 0; i < 7; i++) {
			lines[i] = "user\tu" + i + "\tp\tname" + i;
			lines[7 + i] = "score\ttotal\tu" + i + "\t" + (1000 - i * 100);
		}
		lines[14] = "achievement\tu4\ta1\t50";
		lines[15] = "achievement\tu4\ta2\t100";
		File.WriteAllLines(Path.Combine(folder, "lumos.txt"), lines);
		PlayerPrefs.SetInt("lumos.registered", 1);
	}

	static void SignIn()
	{
		GameObject service = Make("service");
		service.AddComponent<Lumos>();
		// Signs in as u4 (name4), the user who owns both achievement lines in the store.
		service.AddComponent<LumosSocialService>().Init("u4", "p", "name4");
	}

	static string Row(int i)
	{
		// Joins rank, name and score, so an empty row reads ":". The expected "1.name0:1000" shows
		// that the rank text carries its own period.
		return viewer.rankTextMeshes[i].text + viewer.nameTextMeshes[i].text + ":" + viewer.scoreTextMeshes[i].text;
	}

	[Fact]
	public void LeaderboardShowsPagesAndTheLocalUsersEntry()
	{
		Store();
		LBBrowseButton next = null, back = null;
		LBShowUserEntriesButton mine = null;
		LBShowFirstEntriesButton first = null;
		LBRefreshButton refresh = null;
		Scene(() => {
			MainCamera();
			viewer = Make<LeaderboardViewer>("leaderboard");
			viewer.leaderboardID = "total";
			viewer.rankTextMeshes = Texts("rank", -4);
			viewer.nameTextMeshes = Texts("name", 0);
			viewer.scoreTextMeshes = Texts("score", 4);
			next = Button<LBBrowseButton>("LBBrowseButton-6", -6, 4);
			next.leaderboardViewer = viewer;
			next.direction = BrowseDirection.forward;
			back = Button<LBBrowseButton>("LBBrowseButton-3", -3, 4);
			back.leaderboardViewer = viewer;
			back.direction = BrowseDirection.backward;
			mine = Button<LBShowUserEntriesButton>("LBShowUserEntriesButton0", 0, 4);
			mine.leaderboardViewer = viewer;
			first = Button<LBShowFirstEntriesButton>("LBShowFirstEntriesButton3", 3, 4);
			first.leaderboardViewer = viewer;
			refresh = Button<LBRefreshButton>("refresh", 6, 4);
			refresh.leaderboard = viewer;
			SignIn();
		});
		Steps(3);
		Assert.Equal("1.name0:1000", Row(0));

		Tap(next);
		// With three rows per page, a forward tap moves the top row from rank 1 to rank 4, then to
		// rank 7, where only one of the seven players is left.
		Assert.Equal("4.name3:700", Row(0));
		Tap(next);
		Assert.Equal("7.name6:400", Row(0));
		Assert.Equal(":", Row(1));
		Assert.Equal(":", Row(2));
		// A forward tap on the last page leaves it unchanged.
		Tap(next);
		Assert.Equal("7.name6:400", Row(0));
		Tap(back);
		Assert.Equal("4.name3:700", Row(0));

		Tap(mine);
		// Rank 5 falls in the second row of the page that starts at rank 4, and that row is the
		// one highlighted.
		Assert.Equal("5.name4:600", Row(1));
		Assert.Equal(viewer.hiliteColor.g, viewer.nameTextMeshes[1].renderer.material.color.g);
		Assert.NotEqual(viewer.hiliteColor.g, viewer.nameTextMeshes[0].renderer.material.color.g);
		Tap(first);
		Assert.Equal("1.name0:1000", Row(0));

		// After the refresh, u4 ranks first with 5000, so the later report of 10 must not replace
		// that score.
		Social.ReportScore(5000, "total", ok => Assert.True(ok));
		Social.ReportScore(10, "total", ok => Assert.True(ok));
		Tap(refresh);
		Assert.Equal("1.name4:5000", Row(0));
	}

	[Fact]
	public void AchievementsShowTheSignedInUsersProgress()
	{
		Store();
		AchievementsViewer achievements = null;
		Scene(() => {
			achievements = Make<AchievementsViewer>("achievements");
			achievements.achievementIDs = new[] { "a1", "a2", "a3" };
			achievements.progressTextMesh = Texts("progress", 0);
			SignIn();
		});
		// Progress is still unset after one step and has appeared by the third.
		Steps(1);
		Assert.Equal("loading", achievements.progressTextMesh[0].text);
		Steps(2);
		Assert.Equal("50%", achievements.progressTextMesh[0].text);
		Assert.Equal("100%", achievements.progressTextMesh[1].text);
		// a3 has no line in the store, so its mesh keeps its initial text, and the viewer is
		// expected to have disabled itself.
		Assert.Equal("loading", achievements.progressTextMesh[2].text);
		Assert.False(achievements.enabled);
	}
}
