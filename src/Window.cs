using UnityEngine;

/**
 * A screen of the menus or the overlay: Open() shows its children, Close() hides them.
 */
public class Window : MonoBehaviour {

	protected bool closed;

	public void Open() {
		SetChildrenActive(true);
	}

	public void Close() {
		SetChildrenActive(false);
	}

	public static void CloseAll() {
		CloseAllExceptTag(null);
	}

	public static void CloseAllExceptTag(string tag) {
		foreach (Window w in FindObjectsOfType(typeof(Window))) {
			if (w.tag != tag)
				w.Close();
		}
	}

	private void SetChildrenActive(bool active) {
		closed = !active;
		foreach (Transform child in transform) {
			child.gameObject.SetActive(active);
		}
	}
}
