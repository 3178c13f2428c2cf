using UnityEngine;

/**
 * Opens the on-screen keyboard; when it is done, InputCompleted fires once with its text.
 */
public class InputField : MonoBehaviour {

	public bool debug = false;

	public delegate void InputCompletedHandler(InputField inputField, string text);
	public static event InputCompletedHandler InputCompleted;

	private TouchScreenKeyboard keyboard;

	public void Begin() {
		if (debug)
			Debug.Log(name + ".Begin()");
		keyboard = TouchScreenKeyboard.Open("");
	}

	void Update() {
		if (keyboard == null || !keyboard.done)
			return;

		string text = keyboard.text;
		keyboard = null;

		if (debug)
			Debug.Log(name + " completed: " + text);

		if (InputCompleted != null) {
			InputCompleted(this, text);
		}
	}
}
