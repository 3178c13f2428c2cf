/*
 * Loads the scene directly once planet 1 level 1 has a nonzero hiscore. Otherwise it swaps windows
 * to a help sequence and hides the listed buttons, and Update loads the scene once the help slots
 * reach their last index.
 */
using UnityEngine;

public class PlayButton : LoadSceneButton {

	public Window[] closeWindows;
	public Window[] openWindows;
	public Slots helpSlots;
	public Button[] hideButtons;

	bool forceHelp;


	public override void OnRelease() {

		if (  PlayerPrefs.GetInt("planet1level1.hiscore") != 0) {
			LoadScene ();
			return;
		}


		forceHelp = true;

		foreach (Window w in closeWindows) {
			w.Close();
		}

		foreach (Window w in openWindows) {
			w.Open();
		}

		foreach (Button b in hideButtons) {
			b.gameObject.SetActive (false);
		}
	}


	public override void Update() {

		base.Update ();

		if (!forceHelp)
			return;

		// if its the last slot, reset PlayerPrefs
		if (helpSlots.Index < (helpSlots.numSlots - 1))
			return;

		PlayerPrefs.SetInt("planet1level1", 0);

		foreach (Window w in openWindows) {
			w.Close();
		}

		LoadScene ();
	
	}



}
