/*
 * Each frame, scales the object down on screens narrower than 4:3, never above its starting size.
 */
using UnityEngine;

public class FitToScreen : MonoBehaviour
{
	public bool debug;
	public float custom = 1;
	private Vector3 originalScale;
	
	void Start ()
	{
		originalScale = transform.localScale;
	}
	
	void Update ()
	{
		// E.g. 1024x768 gives 1; 768x1024 gives 0.5625, which is then multiplied by custom and
		// capped at 1.
		float ratio = (float) Screen.width / (float) Screen.height / (4f / 3f);
		ratio *= custom;
		if (ratio > 1) {
			ratio = 1;
		}
		transform.localScale = originalScale * ratio;
		
		if (debug) { Debug.Log("**************** screen " + Screen.width + " x " + Screen.height + " -> scale " + ratio); }
	}
}
