/*
 * Base for Unibill purchase buttons: clickable once Unibill is initialized, it starts a purchase
 * of itemID on release. Results arrive through static Unibiller events that every instance hears,
 * so each handler ignores other item ids. Either outcome plays its sound when set, closes all
 * windows, reopens openWindows and resumes the app before calling Success or the overridable Fail.
 */
using UnityEngine;


public abstract class PurchaseButton : Button {

	public string itemID;
	public AudioClip successSound;
	public Window[] openWindows;
	public Window redeemWindow;
	public RedeemButton redeemButton;


	public override void Awake ()
	{

		// Cancellation and failure share one handler, so a cancelled purchase also plays the fail
		// sound and calls Fail.
		Unibiller.onPurchaseComplete += OnPurchaseComplete;
		Unibiller.onPurchaseCancelled += OnPurchaseFailed;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;

		base.Awake ();
	}
	
	public override void Update() {

		base.Update ();

		// make it clickable if Unibill is done:
		clickable = UnibillUtil.Initialized;
	}

	void OnDestroy() {

		Unibiller.onPurchaseComplete -= OnPurchaseComplete;
		Unibiller.onPurchaseCancelled -= OnPurchaseFailed;
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
	}

	public override void OnRelease() {
		
		if (debug)
			Debug.Log (name + ".OnRelease() -- " + itemID + ".");
		
		Unibiller.initiatePurchase (itemID);
	}

	void OnPurchaseComplete(PurchasableItem pi) {

		if (debug )
			Debug.Log (name + ".OnPurchaseComplete() itemId="+pi.Id+".");

		if (!pi.Id.Equals (itemID))
			return;

		if (successSound) 
			AudioSource.PlayClipAtPoint (successSound, transform.position);
				
		Cleanup ();
		Success ();
	}

	void OnPurchaseFailed(PurchasableItem pi) {
		
		if (debug )
			Debug.Log (name + ".OnPurchaseFailed() itemId="+pi.Id+".");

		if (!pi.Id.Equals (itemID))
			return;

		if (failSound) 
			AudioSource.PlayClipAtPoint (failSound, transform.position);

		Cleanup ();
		Fail ();
	}

	void Cleanup() {


		Window.CloseAll ();
		
		foreach (Window w in openWindows) {
			w.Open ();		
		}
		
		App.Continue ();
	}


	public virtual void Fail() {

	}
	public abstract void Success();


}
