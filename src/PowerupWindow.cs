/*
 * While the app runs and this window is open, any left or right mouse press closes it and opens
 * the lower toggle window.
 */
using UnityEngine;

public class PowerupWindow : Window {

	public Window toggleLowerWindow;

	void Update() {

		if (!App.IsRunning())
			return;

		if ( !closed ) {
			if ( Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
				Close ();
				toggleLowerWindow.Open();
				return;
			}
		}
	}

}
