/*
 * Planet selection button, clickable only when the planet's level 1 PlayerPrefs key exists. On
 * release it passes its planet id to LevelButton, closes all windows, and opens its windows after
 * delay seconds.
 */
using UnityEngine;
using System.Collections;

public class PlanetButton : Button {

	public Window[] windows;
	public int planetID;
	public GameObject icon;
	public float delay = 0.5f;

	void Start() {

		if (PlayerPrefs.HasKey ("planet" + planetID + "level1"))
			icon.SetActive (false);
		else 
			clickable = false;
	}

	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");

		LevelButton.SetPlanetID (planetID);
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
