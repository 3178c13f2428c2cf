using UnityEngine;
using System.Collections.Generic;

/**
 * A touch that begins on the button's collider presses it; when that touch ends,
 * OnRelease() runs if the button is clickable, else the fail sound plays.
 */
[RequireComponent(typeof(Collider))]
public abstract class Button : MonoBehaviour {

	public bool debug = false;
	public AudioClip failSound;

	protected bool clickable = true;

	private static readonly List<Button> pressed = new List<Button>();
	private int fingerId = -1;

	public virtual void Awake() {
	}

	public virtual void Update() {

		foreach (Touch t in Input.touches) {
			if (fingerId == -1 && t.phase == TouchPhase.Began && IsHit(t.position)) {
				if (debug)
					Debug.Log(name + " pressed");
				fingerId = t.fingerId;
				pressed.Add(this);
			} else if (t.fingerId == fingerId && t.phase == TouchPhase.Ended) {
				fingerId = -1;
				pressed.Remove(this);
				if (clickable) {
					OnRelease();
				} else if (failSound) {
					AudioSource.PlayClipAtPoint(failSound, transform.position);
				}
			}
		}
	}

	public abstract void OnRelease();

	// a button hidden while pressed is no longer pressed
	void OnDisable() {
		fingerId = -1;
		pressed.Remove(this);
	}

	public static bool IsAnyButtonClicked() {
		pressed.RemoveAll(b => b == null);
		return pressed.Count > 0;
	}

	private bool IsHit(Vector2 screenPos) {
		RaycastHit hit;
		return Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit) && hit.collider.gameObject == gameObject;
	}
}
