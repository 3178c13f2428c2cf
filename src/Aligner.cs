using UnityEngine;

public class Aligner : MonoBehaviour {
	
	public bool debug = false;
	public Camera cam;
	private Vector3 startPos;
	
	void Awake () {
		
		if(cam == null)
			cam = Camera.main;
		
		if(!cam.orthographic){
			Debug.LogWarning(this.name+" WARNING: Camera is not orthographic");
		}
		
		if(transform.position.x == 0){
			Debug.LogWarning(this.name+" WARNING: x position is 0; this script will have no effect");
		}
	
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// calculate the extra length the screen has default 4:3
		float deltaRatio = ((float)Screen.width / (float)Screen.height) - 4f / 3f;
		
		float value = cam.orthographicSize * deltaRatio;
		
		if(debug)
			Debug.Log(name+" "+value);
		
		// right side gets positive values
		if(startPos.x < 0)
			value = -value;
		
		// keep vertical position and z coord
		transform.position = new Vector3(startPos.x+value, transform.position.y, transform.position.z);
		
	}
}
