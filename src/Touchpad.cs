/*
 * Reads a touch on a round pad as a direction vector and announces touch and release through
 * static events. Start measures, in screen pixels, the distance from the pad's centre to a point
 * half a unit up in its local space, and uses it as the full-deflection radius. While no finger is
 * held, Update raycasts each touch and captures one that hits the pad. While held, it tracks only
 * that finger and recolours the pad until the touch ends or is cancelled.
 */
using UnityEngine;

public class Touchpad : MonoBehaviour
{
	public Camera cam;
	
	public delegate void TouchpadTouchedHandler(Touchpad tp);
	public delegate void TouchpadReleasedHandler(Touchpad tp);
	public static event TouchpadTouchedHandler TouchpadTouched;
	public static event TouchpadReleasedHandler TouchpadReleased;

	private int fingerId = -1;
	private Vector3 dir;
	private float radius;
	public Color clickedColor = Color.red;
	private Color defaultColor;

	void Start ()
	{
		if (!cam) {
			cam = Camera.main;
		}
		// Only logs an error; Start goes on with a perspective camera too.
		if (!cam.isOrthoGraphic) {
			Debug.LogError(name + ": camera is not orthographic");
		}
		defaultColor = renderer.material.GetColor("_Color");
		
		GameObject touchPoint = new GameObject();
		touchPoint.transform.parent = gameObject.transform;
		touchPoint.transform.localPosition = new Vector3(0, 0.5f, 0);
		radius = cam.WorldToScreenPoint(touchPoint.transform.position).y - cam.WorldToScreenPoint(transform.position).y;

		GameObject.Destroy(touchPoint);
	}
	
	void Update ()
	{
		if (fingerId >= 0) {

			foreach (Touch touch in Input.touches) {

				if (touch.fingerId == fingerId) {

					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						renderer.material.SetColor("_Color", defaultColor);
						if (TouchpadReleased != null) {
							TouchpadReleased(this);
						}
						fingerId = -1;
						// Zeroing dir makes both axes read 0 after release.
						dir = Vector3.zero;
						return;
					}
					
					dir = GetNormalizedDirection(touch.position, cam.WorldToScreenPoint(transform.position), radius);
				} 
			}
		} else {

			foreach (Touch touch in Input.touches) {
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay (touch.position);
				if (Physics.Raycast(ray, out hit)) {
					if (hit.collider.gameObject == gameObject) {
						renderer.material.SetColor("_Color", clickedColor);
						fingerId = touch.fingerId;
						if (TouchpadTouched != null) {
							TouchpadTouched(this);
						}
					}
				}
			}
		}
		return;
	}
	
	public bool IsTouched ()
	{
		return fingerId != -1;
	}
	
	public float GetAxisX ()
	{
		return dir.x;
	}
	
	public float GetAxisY ()
	{
		return dir.y;
	}
	
	/// <summary>
	/// Direction scaled by distance over maxDist, capped at 1: a touch 50 pixels from the centre
	/// with a 100-pixel radius gives a unit direction times 0.5.
	/// </summary>
	public static Vector3 GetNormalizedDirection (Vector3 click, Vector3 center, float maxDist)
	{
		Vector3 dir = click - center;
		float mag = dir.magnitude / maxDist;
		mag = Mathf.Clamp(mag, 0, 1);
		dir.Normalize();
		dir *= mag;
		return dir;
	}
}
