/*
 * Each frame, enables the level slot only while its PlayerPrefs key exists. On release it closes
 * all windows, waits one second, sets up the play button and score counters, then opens the level
 * windows.
 */
using UnityEngine;
using System.Collections;

public class LevelButton : Button {

	public int levelID;
	public GameObject icon;
	public LoadSceneButton playButton;
	public Counter levelScore;
	public Counter levelProgress;
	public Window[] windows;


	/// <summary>
	/// Static, so the one planet chosen through SetPlanetID is shared by every level button.
	/// </summary>
	static int planetID;

	public override void Update() {

		base.Update ();

		if ( PlayerPrefs.HasKey("planet"+planetID+"level"+levelID) ) {
			icon.SetActive(false);
			clickable = true;
		} else {
			clickable = false; 
		}
	}

	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");

		Window.CloseAll ();
		StartCoroutine ( Next ());
	}

	public static void SetPlanetID (int pid) {
		planetID = pid;
	}

	IEnumerator Next () {
		yield return new WaitForSeconds (1);
		playButton.sceneName = "planet"+planetID;
		
		// Level 1 keeps the bare planet scene: planet 2 level 1 loads planet2, while level 3 loads
		// planet2level3.
		if ( levelID != 1 )
			playButton.sceneName = playButton.sceneName + "level" + levelID;



		levelScore.SetCounter ( Game.GetLevelHiscore (planetID, levelID));
		levelProgress.SetCounter (Game.GetLevelProgress (planetID, levelID));

		foreach (Window w in windows) {
			w.Open ();
		}

	}


}
