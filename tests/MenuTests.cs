/*
 * Builds menu scenes around a main camera and music player, taps their buttons and checks which
 * windows open, which scenes load, what PlayerPrefs gains and what the log records. Menu is called
 * inside each scene builder, so the shared music field is refreshed on every build; some window
 * switches only complete after Run(0.5f).
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Set by Menu on each build, so after a rebuild it points to the newest player.
	/// </summary>
	static MusicPlayer music;

	static void Menu()
	{
		MainCamera();
		music = Music();
	}

	[Fact]
	public void PlayShowsTheHelpSlidesFirstAndTheLastSlideUnlocksAndLoads()
	{
		PlayButton play = null;
		BrowseButton forward = null;
		Slots help = null;
		Window menu = null;
		Host.AddScene("planet1level1", () => Make("level"));
		Scene(() => {
			Menu();
			menu = Window("menu", true);
			Window helpWindow = Window("help");
			help = Make<Slots>("slides");
			help.transform.parent = helpWindow.transform;
			help.numSlots = 3;
			for (int i = 0; i < 3; i++) {
				Make("slide" + i).transform.parent = help.transform;
			}
			forward = Button<BrowseButton>("next slide", 4, -3);
			forward.slots = help;
			forward.browseForward = true;
			play = Button<PlayButton>("play", 0, 0);
			play.sceneName = "planet1level1";
			play.helpSlots = help;
			play.openWindows = new[] { helpWindow };
			play.closeWindows = new[] { menu };
			play.hideButtons = new Button[0];
			play.fader = Make<Fader>("fader");
			play.fader.gameObject.AddComponent<MeshRenderer>();
		});
		Steps(1);
		music.Play(0);
		// The first tap closes the menu and shows the three help slides instead of loading; each
		// forward tap advances a slide, and only reaching the last one, index 2, saves the unlock
		// key and starts loading.
		Tap(play);
		Assert.False(IsOpen(menu));
		Tap(forward);
		Assert.Equal(1, help.Index);
		Assert.False(PlayerPrefs.HasKey("planet1level1"));
		Tap(forward);
		Assert.Equal(2, ActiveSlide(help));
		Assert.True(PlayerPrefs.HasKey("planet1level1"));
		// Halfway through the load both music volume and fader alpha have dropped; after 1.1
		// seconds in total the level is loaded.
		Run(0.5f);
		Assert.True(music.audio.volume < 0.6f);
		Assert.True(play.fader.renderer.material.color.a < 1);
		Run(0.6f);
		Assert.Equal("planet1level1", Application.loadedLevelName);

		// A second start with a saved hiscore for the level and no help slides assigned loads the
		// level from a single tap.
		Restart();
		PlayerPrefs.SetInt("planet1level1.hiscore", 10);
		Host.AddScene("planet1level1", () => Make("level"));
		Scene(() => {
			Menu();
			play = Button<PlayButton>("play", 0, 0);
			play.sceneName = "planet1level1";
		});
		Steps(1);
		Tap(play);
		Run(1);
		Assert.Equal("planet1level1", Application.loadedLevelName);
	}

	/// <summary>
	/// Returns the index of the only active child slide, or -1 when none is; the inner assertion
	/// fails the test if two are active.
	/// </summary>
	static int ActiveSlide(Slots slots)
	{
		int i = 0, active = -1;
		foreach (Transform slide in slots.transform) {
			if (slide.gameObject.activeSelf) {
				Assert.Equal(-1, active);
				active = i;
			}
			i++;
		}
		return active;
	}

	[Fact]
	public void PlanetsAndLevelsAreLockedUntilTheirKeyAndALevelShowsItsScores()
	{
		PlanetButton planet1 = null, planet2 = null;
		LevelButton level2 = null, level3 = null;
		LoadSceneButton go = null;
		Window planets = null, levels = null, details = null;
		// planet1level1 unlocks planet 1, and planet1level2 unlocks its level 2 with progress 40
		// and hiscore 70; planet 2 and level 3 have no key and stay locked.
		PlayerPrefs.SetInt("planet1level1", 100);
		PlayerPrefs.SetInt("planet1level2", 40);
		PlayerPrefs.SetInt("planet1level2.hiscore", 70);
		Scene(() => {
			Menu();
			planets = Window("planets", true);
			levels = Window("levels");
			details = Window("details");
			planet1 = Button<PlanetButton>("planet1", -4, 0, planets);
			planet2 = Button<PlanetButton>("planet2", 4, 0, planets);
			planet1.planetID = 1;
			planet2.planetID = 2;
			foreach (PlanetButton p in new[] { planet1, planet2 }) {
				p.icon = Make("lock");
				p.windows = new[] { levels };
			}
			go = Button<LoadSceneButton>("go", 0, -4);
			level2 = Button<LevelButton>("level2", -4, 3, levels);
			level3 = Button<LevelButton>("level3", 4, 3, levels);
			level2.levelID = 2;
			level3.levelID = 3;
			foreach (LevelButton l in new[] { level2, level3 }) {
				l.icon = Make("lock");
				l.playButton = go;
				l.levelScore = Make<Counter>("score");
				l.levelScore.gameObject.AddComponent<TextMesh>();
				l.levelProgress = Make<Counter>("progress");
				l.levelProgress.gameObject.AddComponent<TextMesh>();
				l.windows = new[] { details };
			}
		});
		Steps(1);
		// An unlocked button hides its lock icon; tapping a locked one only plays the locked sound
		// and opens nothing.
		Assert.False(planet1.icon.activeSelf);
		Assert.True(planet2.icon.activeSelf);
		Tap(planet2);
		Assert.True(Logged("[sound] locked"));
		Assert.False(IsOpen(levels));
		Tap(planet1);
		Run(0.5f);
		Assert.True(IsOpen(levels));

		// Clearing the log makes the next locked-sound check see only the level 3 tap.
		Host.Log.Clear();
		Tap(level3);
		Assert.True(Logged("[sound] locked"));
		Tap(level2);
		Assert.False(level2.icon.activeSelf);
		Run(1);
		// Picking a level points the go button at its scene and fills both counters from the saved
		// values.
		Assert.Equal("planet1level2", go.sceneName);
		Assert.Equal("70", level2.levelScore.GetComponent<TextMesh>().text);
		Assert.Equal("40", level2.levelProgress.GetComponent<TextMesh>().text);
		Assert.True(IsOpen(details));
	}

	[Fact]
	public void MenuButtonsSwitchScreensOpenLinksAndLoadScenes()
	{
		// Counts scene builds, so retry and restart can be seen to rebuild the scene.
		int builds = 0;
		SwitchScreenButton switcher = null;
		SwitchScreenSocialButton social = null;
		OpenCloseButton openClose = null;
		OpenURLButton url = null;
		AppstoreButton store = null;
		MusicButton musicButton = null;
		QuitButton quit = null;
		RestartButton restart = null;
		RetryButton retry = null;
		NextButton next = null;
		Window a = null, b = null;
		Host.AddScene("title", () => Make("title"));
		Host.AddScene("planet1level2", () => Make("level 2"));
		Scene(() => {
			builds++;
			Menu();
			a = Window("a", true);
			b = Window("b");
			switcher = Button<SwitchScreenButton>("switch", -6, 3, a);
			switcher.windows = new[] { b };
			social = Button<SwitchScreenSocialButton>("social", -3, 3, b);
			social.windows = new[] { a };
			openClose = Button<OpenCloseButton>("open close", 0, 3);
			openClose.open = new[] { a };
			openClose.close = new[] { b };
			url = Button<OpenURLButton>("url", 3, 3);
			url.url = "http://example.invalid/help";
			store = Button<AppstoreButton>("store", 6, 3);
			store.urlWeb = "http://example.invalid/store";
			musicButton = Button<MusicButton>("music button", -6, 0);
			musicButton.music = music.audio;
			musicButton.on = Make<TextMesh>("on");
			musicButton.off = Make<TextMesh>("off");
			quit = Button<QuitButton>("quit", -6, -3);
			restart = Button<RestartButton>("restart", -3, -3);
			retry = Button<RetryButton>("retry", 0, -3);
			next = Button<NextButton>("next", 3, -3);
			next.game = Make<Game>("game");
			next.game.numLevels = 3;
		}, "menu");
		Steps(1);
		Tap(switcher);
		Assert.False(IsOpen(a));
		Run(0.5f);
		Assert.True(IsOpen(b));

		// The social button does nothing until the local user is signed in; after sign-in the same
		// tap switches back to a.
		Tap(social);
		Run(0.5f);
		Assert.False(IsOpen(a));
		Social.localUser.Authenticate(ok => { });
		Steps(1);
		Tap(social);
		Run(0.5f);
		Assert.True(IsOpen(a));

		openClose.open = new[] { b };
		openClose.close = new[] { a };
		Tap(openClose);
		Assert.True(IsOpen(b));
		Assert.False(IsOpen(a));

		Tap(url);
		Tap(store);
		Assert.True(Logged("[open url] http://example.invalid/help"));
		Assert.True(Logged("[open url] http://example.invalid/store"));

		Assert.True(musicButton.on.gameObject.activeSelf);
		// Turning music off disables the audio source and saves 0 under music; after the retry
		// rebuild the on label is hidden.
		Tap(musicButton);
		Assert.False(music.audio.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));

		Tap(retry);
		Assert.Equal(2, builds);
		Steps(1);
		Assert.False(musicButton.on.gameObject.activeSelf);
		// Restart and quit are tapped while paused and must leave the app running.
		App.Pause();
		Tap(restart);
		Assert.Equal(3, builds);
		Assert.True(App.IsRunning());
		Tap(next);
		Assert.Equal("planet1level2", Application.loadedLevelName);
		// Next has loaded another scene, so a menu scene is built again for the quit button.
		Scene(() => { builds++; Menu(); quit = Button<QuitButton>("quit", -6, -3); }, "menu");
		App.Pause();
		Tap(quit);
		Assert.Equal("title", Application.loadedLevelName);
		Assert.True(App.IsRunning());
	}
}
