/*
 * Covers a first start, where a pilot types a name and is registered, signed in and sent to the
 * next scene after a delay, a later start that skips naming, and a start through the native
 * sign-in service.
 */
using UnityEngine;
using Xunit;

public class NamingTests : EngineTest
{
	static BeginNameButton button;
	static GameObject loading;

	static void Title()
	{
		MainCamera();
		GameObject service = Make("service");
		service.AddComponent<LumosSocialService>();
		service.AddComponent<Lumos>();
		loading = Make("loading");
		loading.SetActive(false);
		// delay 1 is why the test waits 1.1 seconds before expecting the next scene.
		NameWindow window = Make<NameWindow>("window");
		window.nextScene = "level";
		window.loadingScreen = loading;
		window.delay = 1;
		GameObject child = Make("button");
		child.transform.parent = window.transform;
		child.AddComponent<BoxCollider>();
		button = child.AddComponent<BeginNameButton>();
		button.inputField = child.AddComponent<InputField>();
	}

	[Fact]
	public void NewPilotIsNamedRegisteredAndTheNextSceneLoads()
	{
		Host.AddScene("level", () => Make("level"));
		Scene(Title, "title");
		Steps(2);
		Tap(button);
		Host.Type("Alice");
		// A new pilot gets 20 coins of currency 0 and its id saved under player.id; the loading
		// screen shows while the title stays loaded.
		Steps(2);

		Assert.Equal("Alice", Player.LocalPlayer.Screenname);
		Assert.Equal(20, Player.LocalPlayer.CurrencyAmount(0));
		Assert.Equal(Player.LocalPlayer.Id, PlayerPrefs.GetString("player.id"));
		Assert.True(loading.activeSelf);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("Alice", Social.localUser.userName);
		Assert.Equal("title", Application.loadedLevelName);
		Run(1.1f);
		Assert.Equal("level", Application.loadedLevelName);

		// a second start skips the keyboard and signs the same user in
		string id = Player.LocalPlayer.Id;
		// Restart leaves PlayerPrefs in place, which the second start relies on to find the saved
		// pilot.
		Restart();
		Host.AddScene("level", () => Make("level"));
		Scene(Title, "title");
		Steps(3);
		Assert.False(Logged("[keyboard]"));
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(id, Social.localUser.id);
		Assert.Equal("Alice", Social.localUser.userName);
		Assert.Equal("level", Application.loadedLevelName);
	}

	[Fact]
	public void NativeSignInLoadsThePlayerAndTheTitle()
	{
		Player.LocalPlayer.Create("Local name", 1);
		Host.AddScene("title", () => Make("title"));
		GameObject screen = null;
		Scene(() => {
			screen = Make("loading");
			screen.SetActive(false);
			Make<NativeSocialService>("native").loadingScreen = screen;
		}, "start");
		Assert.False(screen.activeSelf);
		Host.Step(Frame);
		Assert.True(screen.activeSelf);
		Host.Step(Frame);

		// The name from the native sign-in replaces the locally created one.
		Assert.Equal("Player", Player.LocalPlayer.Screenname);
		Assert.Equal("title", Application.loadedLevelName);
	}
}
