/*
 * Counts every bonus pickup announced by the static Bonus event, from any ship, and animates the
 * counter to that running total.
 */
using UnityEngine;

public class BonusCounter : Counter {
	
	int collected;

	void Awake ()
	{
		Bonus.BonusCollected += OnBonusCollected;
	}
	
	void OnDestroy ()
	{
		Bonus.BonusCollected -= OnBonusCollected;
	}

	void OnBonusCollected(Bonus b, Ship s)
	{
		if (debug)
			Debug.Log (name + ".OnBonusCollected() ");

		collected++;
		CountTo (collected);
	}
}
