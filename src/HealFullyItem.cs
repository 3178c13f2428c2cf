/*
 * Item that fully heals its user and parents the spawned effect to them.
 */
using UnityEngine;

public class HealFullyItem : Item {
	
	public override void BeginEffect (Actor a) {
		a.HealFully();
		if (useEffect)
			useEffect.transform.parent = a.transform;
	}
	
}
