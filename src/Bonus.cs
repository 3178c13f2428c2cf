/*
 * A pickup that acts when a Ship enters its sensor; any other actor is ignored. It credits the
 * ship's player with collectPoints, spawns the optional collect effect, raises BonusCollected and
 * destroys itself.
 */
using UnityEngine;

public class Bonus : ThrustActor {
    public delegate void BonusCollectedHandler(Bonus bonus, Ship collectedBy);
    /// <summary>
    /// The event is static, so one subscription hears about every Bonus instance; raising it with
    /// no listeners would throw, hence the null check below.
    /// </summary>
    public static event BonusCollectedHandler BonusCollected;

    public Effect collectEffect;
    public int collectPoints;

    public override void OnSensorEnter(Actor other) {
		if(debug)
			Debug.Log(name + ".OnSensorEnter() " + other.name);

		Ship ship = other.GetComponent<Ship>();
		if (ship == null)
			return;

		// Gave points rewards to ship.
		ship.Player.AddPoints(collectPoints);

		// Instantiate bonus effects if any
        if (collectEffect)
            Instantiate(collectEffect, transform.position, Quaternion.identity);

        // Broadcast message
        if (BonusCollected != null) {
            BonusCollected(this, ship);
        }

        // Destroy self
		Destroy(gameObject);

	}
}
