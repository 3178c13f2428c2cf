/*
 * Keeps the camera at a fixed offset from the ship and turns player input into ship thrust and
 * shots. Input comes either from two on-screen joysticks or from raw touches measured from the
 * screen centre. Awake subscribes to the global ActorDamaged event and OnDestroy removes that
 * handler. Heavy hits on this camera's ship make the camera jiggle.
 */
using UnityEngine;
using RaltaraFramework;

public class GameCamera : MonoBehaviour {
	// attributes ////////////////////////////////////////////////
	public enum TouchMode		{ Joysticks, Onscreen};
	// public values /////////////////////////////////////////////
	public Ship				ship			= null;
	public Joystick			joyL			= null;
	public Joystick			joyR			= null;
	public TouchMode		mode			= TouchMode.Joysticks;
	// private values ////////////////////////////////////////////
	private Vector3 		defaultPos		= new Vector3();
	/// <summary>
	/// Start time of each touch, indexed by fingerId, used to tell a quick tap from a hold.
	/// </summary>
	private float[]			touchTimes		= new float[99];
	
	// functions ////////////////////////////////////////////////
	// unity reserved functions
	
	void Awake() {
		// The starting position is kept as the offset LateUpdate adds to the ship's position each
		// frame.
		Actor.ActorDamaged += (OnActorDamaged);	
		defaultPos = transform.position;
	}
	void OnDestroy() {
		Actor.ActorDamaged -= (OnActorDamaged);	
	}
	
	void LateUpdate() {
		if (ship != null) {
			transform.position = ship.transform.position + defaultPos;
		}
	}
	
	void Update() {
		if (ship == null) return;
		// Input is skipped while any UI button is pressed, so a press on a button is not also read
		// as a ship command.
		if (Button.IsAnyButtonClicked()) return;
		if (!App.IsRunning()) return;
		
		// setup
		Vector2 screenc = new Vector2(Screen.width/2, Screen.height/2);
		// Screen.width/2 is integer division, so the radius comes from a whole number; on an
		// 800x600 screen it is 300 * 0.9 = 270 pixels.
		float   screenr = (Screen.width < Screen.height)
						? Screen.width / 2 * 0.90f
						: Screen.height / 2 * 0.90f;
		
		// input
		if (mode == TouchMode.Joysticks) {
			// In joystick mode the left stick thrusts and the right stick shoots, each only while
			// it is held.
			if (joyL.IsClicked()) {
				Vector2 targetV = new Vector2(joyL.GetAxisX(), joyL.GetAxisY());
				ship.Thrust(targetV);
			}
			if (joyR.IsClicked()) {
				Vector2 targetV = new Vector2(joyR.GetAxisX(), joyR.GetAxisY());
				ship.Shoot(targetV);
			}
		} else {
			foreach (Touch t in Input.touches) {
				Vector2 targetV  = t.position - screenc;
				// Distance from the centre maps to strength: with radius 270, a touch 135 px out
				// gives 0.5, then (0.5-0.5)*2 = 0, raised to the 0.1 floor; a touch 270 px or more
				// out gives 1. The inner half of the circle always gives 0.1.
				float   distance = targetV.magnitude/screenr;
				distance = Mathf.Clamp(distance, 0, 1);
				distance = (distance - 0.5f) * 2;
				if (distance < 0.1f) distance = 0.1f;
				targetV.Normalize();
				targetV *= distance;
				if (t.phase == TouchPhase.Began) {
					touchTimes[t.fingerId] = Time.time;
				} else if (t.phase == TouchPhase.Ended) {
					// A touch that ends within 0.1 s of starting counts as a tap and fires toward
					// it.
					if (Time.time - touchTimes[t.fingerId] < 0.1f) {
						ship.Shoot(targetV);
					}
				} else {// if Stationary or Moved
					// A touch held longer than 0.1 s thrusts toward it instead of shooting.
					if (Time.time - touchTimes[t.fingerId] > 0.1f) {
						ship.Thrust(targetV);
					}
				}
			}
		}
	}
	
	// jiggle camera when player is damaged
	void OnActorDamaged(Actor a, float damage, float health, float maxHealth) {
		// Only damage values of -1.5 or lower, and only on this camera's ship, start the jiggle.
		if (damage > -1.5f) return;
		if (a != ship) return;
		GetComponent<Jiggler>().BeginJiggle(0.5f);
	}
}
