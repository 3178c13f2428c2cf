/*
 * Reloads the currently loaded scene by name without resuming the app first.
 */
using UnityEngine;

public class RetryButton : Button {

	public override void OnRelease() {

		Debug.Log (name + ".Action()");

		Application.LoadLevel( Application.loadedLevelName );
	}

}
