using UnityEngine;

/**
 * A bar whose local x scale shows a fraction of the scale it had.
 */
public class Gauge : MonoBehaviour {

	private float fullScale = -1;

	public void SetGauge(float fraction) {
		if (fullScale < 0)
			fullScale = transform.localScale.x;
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(fullScale * Mathf.Clamp01(fraction), s.y, s.z);
	}
}
