/*
 * Writes the local player's screen name into this object's TextMesh once at start.
 */
using UnityEngine;

public class PlayerName : MonoBehaviour {
	

	void Start () {

		TextMesh tm = GetComponent<TextMesh>();
		tm.text = Player.LocalPlayer.Screenname;
	}
	

}
