/*
 * Moves its object between its start position and the target's position, either linearly or eased.
 * At the end it either stops or swaps the two ends and heads back. Start captures both endpoints
 * once, so moving target afterwards has no effect.
 */
using UnityEngine;

public class MoveTo : MonoBehaviour {
	public bool debug = false;


	public enum Cycle { Once, PingPong };
	public enum Method { Linear, Sine };

	public Cycle cycle;
	public Method moveMethod;

	public float speed = 10;
	public float restTime = 1;
	public Transform target;

	private Vector3 start;
	private Vector3 end;
	/// <summary>
	/// Time the current leg began; Move measures progress from it.
	/// </summary>
	private float timestamp;

	void Start () {
        start = transform.position;
		end = target.position;
        timestamp = Time.time;
	}

	void Update () {
		// Arrival means being within 0.01 units of end.
		if (IsAtDestination()) {
            switch(cycle){
            case Cycle.PingPong:
                Reverse();
                break;
            case Cycle.Once:
                break;
            }
		} else {
			Move ();
		}
	}

	/// <summary>
	/// Restarts the leg timer, so progress after re-enabling is measured from start again.
	/// </summary>
	void OnEnable(){
		timestamp = Time.time;
	}

	// Reverse direction
	public void Reverse(){
		if(debug)
			Debug.Log(name + ".Reverse");
		Vector3 temp = start;
		start = end;
		end = temp;
		timestamp = Time.time;
	}

    void Move(){
		// With speed 10, 0.5 s elapsed and endpoints 20 apart, ds = 5 and at = 0.25; Lerp clamps
		// at above 1, so Linear stops at end.
		float ds = (Time.time - timestamp) * speed; // distance traveled
		float totalDistance = Vector3.Distance(start, end);
		float at = ds / totalDistance;

		// Move ship
		switch (moveMethod) {
		case Method.Linear:
			// Time based lerp
			transform.position = Vector3.Lerp (start, end, at);
			break;
		case Method.Sine:
			// cos(at*pi + pi) runs from -1 to 1, so (cos+1)/2 eases from 0 to 1, giving 0.5 at at
			// = 0.5.
			float cosVal = Mathf.Cos(at*Mathf.PI + Mathf.PI);
			transform.position = Vector3.Lerp(start, end, (cosVal+1)/2);
			break;
		}
	}

	// Check if within delta distance of end
	bool IsAtDestination(){
		return Vector3.Distance(transform.position, end) < 0.01f;
	}

}
