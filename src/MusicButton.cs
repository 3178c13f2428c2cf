/*
 * Toggles music on and off and persists the choice as PlayerPrefs "music" (1 on, 0 off, defaulting
 * to 1), showing the matching on or off label.
 */
using UnityEngine;

public class MusicButton : Button {

	public AudioSource music;
	public TextMesh on;
	public TextMesh off;

	bool toggle;

	void Start() {

		if ( !PlayerPrefs.HasKey("music"))
			PlayerPrefs.SetInt ("music", 1);

		toggle = PlayerPrefs.GetInt ("music")==1;

		Refresh ();
	}


	public override void OnRelease() {

		Debug.Log (name + ".Action()");

		toggle = !toggle;
		Refresh ();
	}			

	void Refresh() {

		music.audio.enabled = toggle;
		on.gameObject.SetActive (toggle);
		off.gameObject.SetActive (!toggle);

		PlayerPrefs.SetInt("music", toggle? 1:0 );

	}
}
