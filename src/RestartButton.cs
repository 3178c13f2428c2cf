/*
 * Resumes the app, then reloads the currently loaded scene by name.
 */
using UnityEngine;

public class RestartButton : Button {

	public override void OnRelease() {

		App.Continue ();
		Application.LoadLevel( Application.loadedLevelName );
	}

}
