/*
 * Shows the game's calculated total score as text once at start.
 */
using UnityEngine;

public class TotalScore : MonoBehaviour {
	

	void Start () {

		TextMesh tm = GetComponent<TextMesh>();
		tm.text = Game.CalcTotalScore().ToString ();
	}
	

}
