/*
 * Damages any Actor that collides with it by the fixed damage amount, and passes color changes on
 * to its Oscillate component.
 */
using UnityEngine;

public class Barrier : MonoBehaviour {
	public float damage;

	// Kill non-immune actors on contact
	private void OnCollisionEnter(Collision other) {
		Actor actor = other.collider.GetComponent<Actor>();
		if (actor != null) {
			actor.Damage(damage, null);
		}
	}

	public void SetColor(Color c){
		GetComponent<Oscillate>().SetColor(c);
	}
}
