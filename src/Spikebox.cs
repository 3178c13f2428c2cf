using UnityEngine;

/// <summary>
/// Indestructible actor whose MoveTo motion pauses while stunned and resumes when it awakens.
/// </summary>
public class Spikebox : IndestructibleActor {

	public override void Stun(Actor stunnedBy, float stunTime)
	{
		base.Stun (stunnedBy, stunTime);
		GetComponent<MoveTo> ().enabled = false;
	}

	public override void Awaken()
	{
		base.Awaken ();
		GetComponent<MoveTo>().enabled = true;
	}
}
