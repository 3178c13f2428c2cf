/*
 * Spawns a shield from the prefab at the actor and parents it there, then destroys it on end.
 * EndEffect needs BeginEffect to have set the shield first.
 */
using UnityEngine;

public class ShieldItem : Item {
	public Shield			shieldPrefab	= null;
	private Shield			shield			= null;
	public override void BeginEffect(Actor a) {
		// create shield
		shield = Instantiate(shieldPrefab, a.transform.position, Quaternion.identity) as Shield;
		shield.transform.parent = a.transform;
		shield.user = a;
	}
	public override void EndEffect () {
		// destroy shield
		Destroy(shield.gameObject);
	}
}
