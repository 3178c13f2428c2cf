using UnityEngine;

/// <summary>
/// Tints its shield and linked barrier with generatorColor at start, and destroys that barrier when
/// the generator dies.
/// </summary>
public class Generator : ThrustActor {

	public Color generatorColor;
	public GameObject shield;
	public Barrier barrier;

	public override void OnStart(){
		base.OnStart();
		shield.GetComponent<Oscillate>().SetColor(generatorColor);
		barrier.SetColor(generatorColor);
	}

	public override void Die(Actor killer){
		base.Die(killer);
		Destroy(barrier.gameObject);
	}
}
