using UnityEngine;

public class NagscreenWindow : Window {

	public float appearAfter;

	float nagtimestamp;

	void Awake() {

		// if already unlocked, destroy
		if (PlayerPrefs.HasKey ("traxion.fullgame")) {
			Destroy (gameObject);
		}

		nagtimestamp = Time.time;
	}

	// Update is called once per frame
	void Update () {


		if ( Time.time - nagtimestamp > appearAfter) {
			Window.CloseAll ();
			Open ();
			App.Pause ();
			nagtimestamp = Time.time; // just to be sure

		}
		
	}
}
