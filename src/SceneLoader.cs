using UnityEngine;
using System.Collections;

/**
 * Loads a scene after a delay, on an object of its own, so the caller may be destroyed meanwhile.
 */
public class SceneLoader : MonoBehaviour {

	public static void LoadScene(string name, float delay) {
		SceneLoader loader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
		loader.StartCoroutine(loader.Load(name, delay));
	}

	IEnumerator Load(string name, float delay) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(name);
	}
}
