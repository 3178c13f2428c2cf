/*
 * Closes all windows, fades in the fader and fades music to silence when those exist, then loads
 * sceneName after one second.
 */
using UnityEngine;

public class LoadSceneButton : Button {
	
	public string sceneName;
	public Fader fader;
	
	public override void OnRelease() {

		LoadScene ();
	}

	protected void LoadScene() {

		Window.CloseAll ();
		
		if ( fader )
			fader.FadeIn ();


		if ( MusicPlayer.Instance)
			MusicPlayer.Instance.FadeToVolume (0, 1);

		
		SceneLoader.LoadScene (sceneName,1);
	}
	
}
