/*
 * Loads whichever scene the linked Game names as its next level.
 */
using UnityEngine;

public class NextButton : Button {

	public Game game;

	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");

		Application.LoadLevel ( game.NextLevelName() );

	}
}
