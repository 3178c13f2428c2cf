/*
 * Buys an item with currency 0 and is disabled while the item is in effect. Short of coins, it
 * opens the shop and pauses; otherwise it pays, uses the item on the player's actor and closes the
 * powerup window.
 */
using UnityEngine;

public class PowerupButton : Button {

	public Item item;
	public Window shopWindow;
	public Window powerupWindow;

	public AudioClip increaseSound;

	public override void Update() {

		base.Update ();

		if (item.IsEffective())
			clickable = false;
		else 
			clickable = true;

	}


	public override void OnRelease() {

		if ( debug)
			Debug.Log (name + ".OnRelease()");


		// check balance
		if (!Player.LocalPlayer.HasCurrency (0, item.cost)) {
			// not enough coins; open shop
			Window.CloseAll ();
			shopWindow.Open ();
			App.Pause ();

			return;
		}

		Player.LocalPlayer.SubtractCurrency(0, item.cost);
		item.Use (Player.LocalPlayer.Actor);

		powerupWindow.Close ();
	}
}
