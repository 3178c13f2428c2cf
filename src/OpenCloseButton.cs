/*
 * Optionally closes all windows first, then opens the open list and closes the close list, in that
 * order.
 */
using UnityEngine;

public class OpenCloseButton : Button {

	public Window[] open;
	public Window[] close;

	public bool closeAll;

	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");

		if ( closeAll )
			Window.CloseAll();

		foreach (Window w in open) {
			w.Open ();
		}

		foreach (Window w in close) {
			w.Close();
		}

	}


}
