using UnityEngine;

/**
 * Slides shown one at a time: only the child at Index is active.
 */
public class Slots : MonoBehaviour {

	public bool debug = false;
	public int numSlots;

	private int index;

	public int Index {
		get { return index; }
	}

	public int NumSlots {
		get { return numSlots; }
	}

	public void NextSlot() {
		Show(Mathf.Min(index + 1, numSlots - 1));
	}

	public void PrevSlot() {
		Show(Mathf.Max(index - 1, 0));
	}

	private void Show(int i) {
		if (debug)
			Debug.Log(name + ".Show() " + i);
		index = i;
		int n = 0;
		foreach (Transform slide in transform) {
			slide.gameObject.SetActive(n++ == index);
		}
	}
}
