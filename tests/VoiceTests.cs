/*
 * Builds a level with a voice component holding sixteen clips named voice0 to voice15. The test
 * then drives the local player through creation, reaching the pod, an antigrav use, currency and
 * point changes and reaching the warp, and counts the logged plays of each clip.
 */
using UnityEngine;
using Xunit;

public class VoiceTests : LevelTest
{
	static int Played(string clip)
	{
		// Counts log lines for the clip played at the object named voice, so an expected count of
		// 1 also catches a repeated play.
		return Host.Log.FindAll(line => line == "[sound] " + clip + " at voice").Count;
	}

	[Fact]
	public void VoiceCommentsPlayEachClipOnce()
	{
		AntigravItem antigrav = null;
		Scene(() => {
			BuildLevel();
			VoiceComments voice = Make<VoiceComments>("voice");
			voice.gameObject.AddComponent<AudioSource>();
			voice.clips = new AudioClip[16];
			for (int i = 0; i < 16; i++) {
				voice.clips[i] = new AudioClip { name = "voice" + i };
			}
			antigrav = Make<AntigravItem>("antigrav");
		});
		Player.LocalPlayer.Create("Pilot", 1);
		Run(1.1f);
		Assert.Equal(1, Played("voice7"));

		ship.transform.position = pod.transform.position;
		Run(1.1f);
		Assert.Equal(1, Played("voice3"));
		antigrav.Use(ship);
		Player.LocalPlayer.AddCurrency(0, 5);
		Player.LocalPlayer.AddCurrency(0, 5);
		Player.LocalPlayer.SubtractCurrency(0, 5);
		Player.LocalPlayer.AddPoints(10);
		ship.transform.position = warp.transform.position;
		Run(3.1f);
		Assert.Equal(1, Played("voice9"));
		Assert.Equal(1, Played("voice15"));
		Assert.Equal(1, Played("voice8"));
		Assert.Equal(1, Played("voice5"));
		Assert.Equal(0, Played("voice4"));
	}
}
