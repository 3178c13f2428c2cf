/*
 * Turns a touched on-screen stick into two axis values. A touch that begins on the stick's own
 * collider captures its finger. While held, the stick follows that finger within maxMagnitude of
 * its rest position, and it snaps back once the finger lifts. GetAxisX and GetAxisY divide the
 * offset by maxMagnitude, giving values from -1 to 1.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Joystick : MonoBehaviour
{
	public bool debug;
	
	public Camera cam;
	public float maxMagnitude = 2;
	
	/// <summary>
	/// -1 means no finger is captured.
	/// </summary>
	private int fingerId = -1;
	public int FingerId { get { return fingerId; } }
	
	private Vector3 centeredPos;
	private bool clicked;
	
	void Start ()
	{
		if (!cam) {
			cam = Camera.main;
		}
		
		centeredPos = transform.position;
	}

	void Update ()
	{
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began && !clicked && Raycast (touch.position)) {
				clicked = true;
				fingerId = touch.fingerId;
			}
			if (touch.phase == TouchPhase.Ended && clicked && fingerId == touch.fingerId) {
				Release ();
			} 
			if (fingerId == touch.fingerId && clicked) {
				Hold (touch.position);
			}
		}
		if (!clicked) {
			transform.position = centeredPos;
		}
	}
	
	private bool Raycast (Vector3 screenPos)
	{
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay (screenPos);
		if(Physics.Raycast (ray, out hit)) {
			// True only when the nearest hit is this object itself.
			return hit.collider.gameObject.Equals(gameObject);
		}
		return false;
	}
	
	private void Hold(Vector3 screenPos)
	{
		if (debug) {
			Debug.Log(name + ".Hold()" + screenPos.ToString());
		}
		// Keeps the stick's own z so it moves in its plane; the offset is clamped, e.g. to length
		// 2 when the finger is 5 units away.
		Vector3 desiredPosition = new Vector3 (cam.ScreenToWorldPoint (screenPos).x, cam.ScreenToWorldPoint (screenPos).y, transform.position.z);
		Vector3 maxIncrementVector = desiredPosition - centeredPos;
		maxIncrementVector = Vector3.ClampMagnitude (maxIncrementVector, maxMagnitude);
		transform.position = centeredPos + maxIncrementVector;
	}

	private void Release ()
	{
		if (debug) {
			Debug.Log(name + ".Release()");
		}
		fingerId = -1;
		clicked = false;
	}
	
	public bool IsClicked ()
	{
		return clicked;
	}
	
	public float GetAxisX ()
	{
		return (transform.position.x - centeredPos.x) / maxMagnitude;
	}
	
	public float GetAxisY ()
	{
		return (transform.position.y - centeredPos.y) / maxMagnitude;
	}
}
