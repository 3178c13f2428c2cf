/*
 * On a completed purchase, plays the success sound, adds amount coins of currency 0 and stores the
 * full game flag.
 */
using UnityEngine;

public class PurchaseCoinsButton : PurchaseButton {

	public int amount;


	public override void Success() {
		AudioSource.PlayClipAtPoint (successSound, transform.position);
		Player.LocalPlayer.AddCurrency(0, amount);

		// store full game flag

		PlayerPrefs.SetInt ("traxion.fullgame", 1);

	}
}
