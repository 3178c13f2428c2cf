using UnityEngine;

/**
 * A screen of the menus or the overlay: Open() shows its children, Close() hides them
 * (their renderers and colliders are switched off, so they can be neither seen nor hit,
 * but their scripts keep running).
 */
public class Window : MonoBehaviour {

	protected bool closed;

	public void Open() {
		Show(true);
	}

	public void Close() {
		Show(false);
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

	private void Show(bool shown) {
		closed = !shown;
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = shown;
		}
		foreach (Collider c in GetComponentsInChildren<Collider>(true)) {
			c.enabled = shown;
		}
	}
}
