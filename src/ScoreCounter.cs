using UnityEngine;

public class ScoreCounter : Counter {

	// Use this for initialization
	void Awake () {

		Player.PlayerScoreChanged += OnPlayerScoreChanged;
	
	}
	
	void OnDestroy() {
		Player.PlayerScoreChanged -= OnPlayerScoreChanged;
	}
	
	void OnPlayerScoreChanged(Player p, int points, int score) {

		if (debug)
			Debug.Log (name + ".OnPlayerScoreChanged " + score);

		// we also need to filter this event for local player
		if ( p != Player.LocalPlayer)
			return;
		
		CountTo (score);
	}
}
