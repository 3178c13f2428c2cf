using UnityEngine;

/**
 * Tutorial class holds the texts of the tutorial sequence.
 */
public class Tutorial : MonoBehaviour {
	
	// the huge bundle of texts below buttons
	public TextMesh[] texts;
	
	void Awake() {
	}

	
	
}
