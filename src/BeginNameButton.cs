/*
 * On release, starts text entry in the assigned input field.
 */
using UnityEngine;
using RaltaraFramework;

public class BeginNameButton : Button {
	public InputField inputField = null;
	public override void OnRelease () {
		inputField.Begin();
	}
}
