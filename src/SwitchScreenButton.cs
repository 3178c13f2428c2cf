/*
 * Closes all windows at once, then opens its windows after delay seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SwitchScreenButton : Button {

	public Window[] windows;
	public float delay = 0.5f;


	public override void OnRelease() {
		
		Window.CloseAll ();

		StartCoroutine ( OpenWindows ());

	}

	IEnumerator OpenWindows() {
		yield return new WaitForSeconds (delay);
		foreach (Window w in windows) {
			w.Open ();
		}
	}
}
