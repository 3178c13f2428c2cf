using UnityEngine;
using System.Collections;


/**
 * Voice comments on game progress with and without player reaction
 */
public class VoiceComments : MonoBehaviour {


	public bool debug = false;
	public AudioClip[] clips; // enemy onward, get 2nd upgrade

	void Awake() {
		Game.GameStarted += OnGameStarted; // go, go, go!
		Game.GameLost += OnGameLost; // sorry, you lost
		Game.GameWon += OnGameWon; // Success!
		Game.LevelHiscore += OnLevelHiscore; // new high score
		Item.ItemUsed += OnItemUsed; // laser pointer, exquisite...
		Pod.PodAttached += OnPodAttached;

		Player.PlayerCurrencyChanged += OnPlayerCurrencyChanged; // free coins! percent on each powerup, extra ship +100 rings
		Actor.ActorDied += OnActorDied; // you died
	}

	void OnDestroy() {
		Game.GameStarted -= OnGameStarted;
		Game.GameLost -= OnGameLost;
		Game.GameWon -= OnGameWon;
		Game.LevelHiscore -= OnLevelHiscore;
		Item.ItemUsed -= OnItemUsed;
		Pod.PodAttached -= OnPodAttached;

		Player.PlayerCurrencyChanged -= OnPlayerCurrencyChanged;
		Actor.ActorDied -= OnActorDied;
	}

	void OnGameStarted(Game g, int p, int l) {
		if (debug)
			Debug.Log (name + ".OnGameStarted");

		StartCoroutine (PlaySound (7, 1)); // Go Go Go!
	}

	void OnGameLost(Game g) {
		StartCoroutine (PlaySound (4, 5)); // sorry, you lost!
	}
	
	void OnGameWon(Game g) {
		StartCoroutine (PlaySound (8, 1)); // success!
	}
	
	void OnLevelHiscore(string s) {
		StartCoroutine (PlaySound (5, 3)); // new high score
	}

	void OnPodAttached(Pod p, Ship s) {
		StartCoroutine (PlaySound (3, 1)); // enemy spotted onward
	}

	void OnItemUsed(Item item, Actor usedBy) {
		if (debug)
			Debug.Log (name + ".OnItemUsed");

		if (item is AntigravItem) 
			StartCoroutine (PlaySound (9, 1));
		if (item is ShieldItem) 
			StartCoroutine (PlaySound (13, 1));
		
		if (item is GunItem) 
			StartCoroutine (PlaySound (10, 1)); // exquisite choice!
		
		if (item is StunItem) 
			StartCoroutine (PlaySound (14, 2));

		if (item is NukeItem) 
			StartCoroutine (PlaySound (11, 2));
		
		if (item is RechargeItem) 
			StartCoroutine (PlaySound (12, 1)); // poweraaap!
	}

	void OnPlayerCurrencyChanged(Player player, int currencyType, int changedBy, int newCurrencyAmount) {
		if (changedBy < 0) 
			return;
		
		StartCoroutine (PlaySound (15, 2));  // gain a percent on each powerup, 100 rings, free coins
	}
	
	// Player OnActorDied is being played by PlayerActor
	void OnActorDied(Actor a, Actor k, int p) {
	}

	IEnumerator PlaySound(int id, float delay) {
		yield return new WaitForSeconds (delay);
		if ( clips[id] != null) {
			audio.PlayOneShot( clips[id] );
			clips[id] = null;
		}
	}
}
