using UnityEngine;
using System.Collections;

/**
 * The cover before a scene change: FadeIn() fades its renderer's colour in from transparent
 * to opaque.
 */
public class Fader : MonoBehaviour {

	public float duration = 2.5f;

	public void FadeIn() {
		gameObject.SetActive(true);
		StartCoroutine(Fade());
	}

	IEnumerator Fade() {
		Color c = renderer.material.color;
		for (float t = 0; t < duration; t += Time.deltaTime) {
			c.a = t / duration;
			renderer.material.color = c;
			yield return null;
		}
		c.a = 1;
		renderer.material.color = c;
	}
}
