/*
 * Activates the linked boss when a Ship enters this trigger, then destroys itself so it fires
 * once.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class BossSensor : MonoBehaviour {

	public Boss boss;

    void OnTriggerEnter(Collider other)
    {
		if (other.GetComponent<Ship> ()) 
		{
			boss.Activate();
			Destroy (gameObject);
		}
    }

}
