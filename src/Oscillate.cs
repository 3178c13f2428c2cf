/*
 * Each frame, pulses the renderer material's alpha between minOpacity and maxOpacity while keeping
 * the RGB of a stored color. SetColor replaces that color, and its alpha is overwritten on the
 * next Update.
 */
using UnityEngine;

public class Oscillate : MonoBehaviour {

	public float pulseSpeed = 2;
	public float maxOpacity = 1;
	public float minOpacity = 0;

	private Color color;

	// Use this for initialization
	void Awake () {
		if(minOpacity < 0){
			Debug.LogError(name + ": opacity must be between 0 and 1.");
			minOpacity = 0;
		}

		if(maxOpacity > 1){
			Debug.LogError(name + ": Opacity must be between 0 and 1.");
			maxOpacity = 1;
		}

		color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, renderer.material.color.a);
	}

	public void SetColor(Color c){
		color = c;
	}

	// Update is called once per frame
	void Update () {
		// |sin(pulseSpeed*t)| ranges from 0 to 1 with a period of pi/pulseSpeed; with pulseSpeed 2
		// it repeats about every 1.57 seconds.
		color.a = Mathf.Clamp(Mathf.Abs(Mathf.Sin(pulseSpeed*Time.time)), minOpacity, maxOpacity);
		renderer.material.color = color;
	}
}
