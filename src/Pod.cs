using UnityEngine;

public class Pod : MonoBehaviour {

    public delegate void PodAttachedHandler(Pod pod, Ship ship);
    public delegate void PodDetachedHandler(Pod pod, Ship ship);
    public static event PodAttachedHandler PodAttached;
    public static event PodDetachedHandler PodDetached;

	public Tractor tractorPrefab;
	public Rigidbody dummy;// ghost connector

	private Tractor tractor;
	private Ship carrier;

    void Update() {
        // detach if ship dies
        if (carrier == null) {
            Detach();
            return;
        }
    }

    void OnCollisionEnter(Collision c) {  }
	
	public void Attach(Ship to) {
		// Tractor should originate from the pod and end at the ship.
		// originationPoint + displacementVector
		Vector3 originationPoint = (transform.position - to.transform.position) * 0.5f + to.transform.position;

		// Center the background image on the intersection point between the pod and the ship.
		tractor = (Tractor)Instantiate(tractorPrefab, originationPoint, Quaternion.identity);

		// Tractor should originate from the point of interest pointing to the ship.
		tractor.transform.up = (tractor.transform.position - transform.position).normalized;

		// Set tractor length scaled to the distance between the pod and the ship.
		tractor.transform.localScale = new Vector3(tractor.transform.localScale.x, (transform.position - to.transform.position).magnitude, tractor.transform.localScale.z);

		// Set pod connector to new tractor rigidbody
		GetComponent<HingeJoint>().connectedBody = tractor.rigidbody;

		// Set tractor connector to ship
		tractor.GetComponent<HingeJoint>().connectedBody = to.rigidbody;

        // Update data
        carrier = to;
        if (PodAttached != null)
            PodAttached(this, carrier);
		
	}
	
	public void Detach() {
		// Ignore if not attached; a destroyed carrier is still attached until this runs
		if ((object)carrier == null)
			return;

		// Remove tractor
		Destroy(tractor.gameObject);

		// back to dummy - or disable collider inside
		GetComponent<HingeJoint> ().connectedBody = dummy.rigidbody;

        // Update data
        Ship formerCarrier = carrier;
        carrier = null;
        if (PodDetached != null)
            PodDetached(this, formerCarrier);
	}

	public bool IsAttachedTo(Ship s){
		return carrier == s;
	}
	
	public void OnSensorEnter(Collider other){
		// Auto-attach to any explorer.
		if (carrier)
			return;
		
		Ship ship = other.GetComponent<Ship>();
		if (ship) {
			Attach(ship);
		}
	}
}
