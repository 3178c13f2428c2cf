/*
 * Consumes the item id set through ItemId with Payvault, then closes all windows, opens the item
 * window and resumes the app.
 */
using UnityEngine;



public class RedeemButton : Button {

	public Window itemWindow;
	
	string itemID;
	public string ItemId {
		set { itemID = value;}
	}

	public override void OnRelease() {
		
		Debug.Log (name + ".Action()");

		Payvault.Consume (itemID);

		Window.CloseAll ();
		itemWindow.Open();
		App.Continue ();
	}

}
