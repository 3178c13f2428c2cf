/*
 * Applies the inherited window changes, then pauses the app for the coin shop.
 */
using UnityEngine;

public class OpenCoinshopButton : OpenCloseButton {

	public override void OnRelease() {

		base.OnRelease ();

		App.Pause ();
	}
}
