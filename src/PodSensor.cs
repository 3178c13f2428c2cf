/*
 * Forwards trigger entries on this child collider to the parent's Pod.
 */
using UnityEngine;

public class PodSensor : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        transform.parent.GetComponent<Pod>().OnSensorEnter(other);
    }
}
