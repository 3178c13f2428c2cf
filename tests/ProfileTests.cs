/*
 * Saves a player, restarts, and checks the profile texts that read it back, then checks currency
 * rules and what Player writes to PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : EngineTest
{
	[Fact]
	public void ProfileScreenShowsTheSavedPlayer()
	{
		Player.LocalPlayer.Create("Alice", 1);
		Player.LocalPlayer.AddCurrency(0, 20);
		PlayerPrefs.SetInt("planet1level1", 100);
		PlayerPrefs.SetInt("planet1level1.hiscore", 120);
		// The scene is built after a restart, so the texts show what was saved before it.
		Restart();
		TextMesh total = null, name = null, joined = null, coins = null, shadow = null;
		Scene(() => {
			total = Make<TextMesh>("total");
			total.gameObject.AddComponent<TotalScore>();
			name = Make<TextMesh>("name");
			name.gameObject.AddComponent<PlayerName>();
			joined = Make<TextMesh>("joined");
			joined.gameObject.AddComponent<JoinDate>();
			coins = Make<TextMesh>("coins");
			coins.gameObject.AddComponent<CoinCounter>();
			shadow = Make<TextMesh>("shadow");
			shadow.gameObject.AddComponent<ShadowText>().textMesh = name;
		});
		Steps(1);
		// Total 120 is the hiscore of the only unlocked level.
		Assert.Equal("120", total.text);
		Assert.Equal("Alice", name.text);
		Assert.Equal(System.DateTime.Today.ToString(), joined.text);
		Assert.Equal("20", coins.text);
		Assert.Equal("Alice", shadow.text);

		Player.LocalPlayer.AddCurrency(0, 30);
		Run(1);
		Assert.Equal("50", coins.text);
		// Currency added to another Player leaves the counter at 50.
		Player bot = new Player();
		bot.Create("Bot", 1);
		bot.AddCurrency(0, 99);
		Run(1);
		Assert.Equal("50", coins.text);
		Player.LocalPlayer.SubtractCurrency(0, 10);
		Run(1);
		Assert.Equal("40", coins.text);
	}

	[Fact]
	public void CurrenciesAreSpentOnlyWhenThereIsEnoughAndEveryChangeIsSaved()
	{
		Player.LocalPlayer.Create("Alice", 2);
		Player.LocalPlayer.AddCurrency(1, 7);
		// 8 of 7 fails and leaves the 7; exactly 7 succeeds and leaves none.
		Assert.False(Player.LocalPlayer.SubtractCurrency(1, 8));
		Assert.True(Player.LocalPlayer.HasCurrency(1, 7));
		Assert.True(Player.LocalPlayer.SubtractCurrency(1, 7));
		Assert.False(Player.LocalPlayer.HasCurrency(1, 1));
		Player.LocalPlayer.AddPoints(15);
		Assert.Equal(2, PlayerPrefs.GetInt("player.numCurrencies"));
		Assert.Equal(15, PlayerPrefs.GetInt("player.score"));
		Player.LocalPlayer.WipeScore();
		Assert.Equal(0, PlayerPrefs.GetInt("player.score"));
		// The id must be 1 to 30 characters long and differ from the password.
		Assert.True(Player.LocalPlayer.Id.Length <= 30 && Player.LocalPlayer.Id.Length > 0);
		Assert.NotEqual(Player.LocalPlayer.Id, Player.LocalPlayer.Password);
	}
}
