/*
 * Moves a shown number toward a target: SetCounter jumps there at once, while CountTo leaves it to
 * Update to close a tenth of the gap each frame.
 */
using UnityEngine;

/**
 * Shows a number on its TextMesh; CountTo() counts there over the next frames.
 */
public class Counter : MonoBehaviour {

	public bool debug = false;

	private int shown;
	private int target;

	public void SetCounter(int n) {
		if (debug)
			Debug.Log(name + ".SetCounter() " + n);
		target = n;
		Show(n);
	}

	public void CountTo(int n) {
		if (debug)
			Debug.Log(name + ".CountTo() " + n);
		target = n;
	}

	void Update() {
		if (shown == target)
			return;
		// A gap of 95 gives a step of 9. Any gap under 20 gives a step of 1, so the last values
		// tick by one a frame.
		int step = Mathf.Max(1, Mathf.Abs(target - shown) / 10);
		Show(shown < target ? Mathf.Min(shown + step, target) : Mathf.Max(shown - step, target));
	}

	private void Show(int n) {
		shown = n;
		GetComponent<TextMesh>().text = n.ToString();
	}
}
