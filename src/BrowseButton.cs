/*
 * Moves a Slots carousel forward or back. Update re-enables the button whenever a slot remains in
 * its direction, and OnRelease disables it on reaching the first or last slot.
 */
using UnityEngine;

public class BrowseButton : Button {

	public Slots slots;
	public bool browseForward;

	public override void Update() {

		base.Update ();

		if (browseForward ? slots.Index < (slots.NumSlots - 1) : slots.Index > 0) {
			clickable = true;
		}
	}

	public override void OnRelease() {
		if (browseForward)
			slots.NextSlot ();
		else
			slots.PrevSlot ();

		if (slots.Index == (slots.NumSlots - 1)) {
			clickable = false;
		}

		if (slots.Index == (0)) {
			clickable = false;
		}
	}
}
