using UnityEngine;

public class CoinCounter : Counter {

	void Awake ()  
	{

		// subscribe to player's wallet's wealth changes
		Player.PlayerCurrencyChanged += OnPlayerCurrencyChanged;
		
		SetCounter (Player.LocalPlayer.CurrencyAmount(0));
		
	}
	
	
	// events are static and you need to unsubscribe from them if you're about to destroy the object
	void OnDestroy ()  
	{
		
		Player.PlayerCurrencyChanged -= OnPlayerCurrencyChanged;
		
	}
	
	
	void OnPlayerCurrencyChanged(Player p, int currencyType, int changedBy, int newCurrencyAmount)  
	{
		
		if (debug)
			Debug.Log (name + ".OnPlayerCurrencyChanged " + newCurrencyAmount);
		
		// we're also subscribed to bots' wallet's wealth changes.
		// we need to filter this event by player that has to equal local player
		if ( p != Player.LocalPlayer)
			return;

		CountTo (newCurrencyAmount);
		
	}

}
