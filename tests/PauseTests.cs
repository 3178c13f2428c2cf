/*
 * Checks that pausing stops the app, mutes music, swaps windows and freezes time-driven scripts,
 * and that the music player fades, resets its volume and is replaced along with its scene.
 */
using UnityEngine;
using Xunit;

public class PauseTests : EngineTest
{
	[Fact]
	public void PauseButtonPausesAndMutesAndAgainContinues()
	{
		PauseButton pause = null;
		ContinueButton resume = null;
		MusicPlayer music = null;
		SpaceBossArm arm = null;
		Steam steam = null;
		Scene(() => {
			steam = Make<Steam>("steam");
			steam.interval = 0.1f;
			steam.exhaust = Make<ParticleSystem>("puff");
			steam.gameObject.AddComponent<AudioSource>();
			MainCamera();
			music = Music();
			pause = Make<PauseButton>("pause", new Vector3(4, 3, 0));
			pause.gameObject.AddComponent<BoxCollider>();
			pause.pauseWindow = Window("paused", false);
			pause.bottomWindow = Window("bottom", true);
			resume = Make<ContinueButton>("continue", new Vector3(-4, 3, 0));
			resume.gameObject.AddComponent<BoxCollider>();
			resume.close = new[] { pause.pauseWindow };
			resume.open = new[] { pause.bottomWindow };
			arm = Make<SpaceBossArm>("arm", new Vector3(0, -3, 0));
			arm.extendSpeed = 1;
			arm.retractedPosition = new Vector3(0, -5, 0);
			arm.claw = Make<SpaceBossClaw>("claw");
			arm.claw.upperHalf = Make("upper").transform;
			arm.claw.lowerHalf = Make("lower").transform;
		});
		Steps(1);
		music.Play(1);
		arm.Hide();
		// Hide then Extend leaves the arm moving, which the held position while paused and the
		// changed one after resuming rely on.
		arm.Extend();
		Tap(pause);
		Assert.False(App.IsRunning());
		Assert.True(music.audio.mute);
		Assert.True(IsOpen(pause.pauseWindow));
		Assert.False(IsOpen(pause.bottomWindow));
		// Position and emission are sampled while paused and must not change over half a second.
		Vector3 held = arm.transform.localPosition;
		bool puffing = steam.exhaust.enableEmission;
		Run(0.5f);
		Assert.Equal(held, arm.transform.localPosition);
		Assert.Equal(puffing, steam.exhaust.enableEmission);

		// A second tap on the pause button resumes, the same as the continue button tapped after
		// pausing.
		Tap(pause);
		Assert.True(App.IsRunning());
		Assert.False(music.audio.mute);
		Assert.False(IsOpen(pause.pauseWindow));
		Assert.True(IsOpen(pause.bottomWindow));
		Run(0.5f);
		Assert.NotEqual(held, arm.transform.localPosition);

		Tap(pause);
		Tap(resume);
		Assert.True(App.IsRunning());
		Assert.False(music.audio.mute);
		Assert.True(IsOpen(pause.bottomWindow));
		Assert.False(IsOpen(pause.pauseWindow));
	}

	[Fact]
	public void MusicPlayerPlaysStopsAndFadesAndBelongsToItsScene()
	{
		MusicPlayer music = null;
		Scene(() => music = Music());
		Steps(1);
		music.Play(1);
		Assert.True(Logged("[sound] track1"));
		Assert.True(music.audio.isPlaying);
		// Fading to 0 over 1 second gives about 0.5 at half time and exactly 0 after 1.1 seconds;
		// Play then puts the volume back to 1.
		music.FadeToVolume(0, 1);
		Run(0.5f);
		Assert.InRange(music.audio.volume, 0.4f, 0.6f);
		Run(0.6f);
		Assert.Equal(0, music.audio.volume);
		music.Play(0);
		Assert.Equal(1, music.audio.volume);
		music.Stop();
		Assert.False(music.audio.isPlaying);

		// Building the next scene destroys this player while MusicPlayer.Instance still holds a
		// live one.
		Scene(() => Music(), "next");
		Assert.False(music);
		Assert.True(MusicPlayer.Instance);
	}
}
