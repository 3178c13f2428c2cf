/*
 * Drops a bomb below itself once every dropInterval seconds. It pauses its MoveTo motion while
 * stunned, and Awaken turns that motion back on.
 */
using UnityEngine;

public class Bomber : ThrustActor {

	public Bomb bombPrefab;
	public float dropInterval;

	/// <summary>
	/// Bombs spawn 2.2 units below the bomber's position.
	/// </summary>
	private Vector3 OFFSET = new Vector3(0, -2.2f, 0);
	private float lastDropTime;

	public override void OnUpdate() {
		base.OnUpdate();

		// lastDropTime starts at 0, so the first drop happens once Time.time reaches dropInterval.
		if(Time.time - lastDropTime < dropInterval)
			return;

		Deploy();
	}

    public void Deploy() {
        Instantiate(bombPrefab, transform.position + OFFSET, Quaternion.identity);
        lastDropTime = Time.time;
    }

	public override void Stun(Actor stunnedBy, float stunTime)
	{
		base.Stun (stunnedBy, stunTime);
		GetComponent<MoveTo>().enabled = false;
	}

	public override void Awaken()
	{
		base.Awaken ();
		GetComponent<MoveTo>().enabled = true;
	}
}
