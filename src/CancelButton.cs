/*
 * Resumes the app, closes every window, then reopens the configured openWindows in array order.
 */
using UnityEngine;

public class CancelButton : Button {

	public Window[] openWindows;


	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");

		App.Continue ();

		Window.CloseAll ();

		foreach (Window w in openWindows) {
			w.Open ();		
		}
	}

}
