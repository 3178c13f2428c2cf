/*
 * Writes the local player's join date into this object's TextMesh once at start.
 */
using UnityEngine;

public class JoinDate : MonoBehaviour {
	

	void Start () {

		TextMesh tm = GetComponent<TextMesh>();
		tm.text = Player.LocalPlayer.Joindate;
	}
	

}
