/*
 * Toggles pause. Pausing closes all windows, mutes music and opens the pause window; resuming
 * unmutes, closes that window and reopens the bottom window.
 */
using UnityEngine;

public class PauseButton : Button {

	public Window pauseWindow;
	public Window bottomWindow;


	public override void OnRelease() {

		if (App.IsRunning()) {
			Window.CloseAll();
			App.Pause();
			MusicPlayer.Instance.Mute(true);
			pauseWindow.Open();

		} else {
			App.Continue();	
			MusicPlayer.Instance.Mute(false);
			pauseWindow.Close();
			bottomWindow.Open();
		}
	}




}
