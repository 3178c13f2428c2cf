/*
 * Exposes static item-consumed and consume-failed events alongside Purchase and Consume entry
 * points, and Initialized reports false.
 */
using UnityEngine;

class Payvault : MonoBehaviour {

	#region events

	public delegate void ItemConsumed(string itemId);
	public static event ItemConsumed onItemConsumed;

	public delegate void ItemConsumeFailed(string itemId);
	public static event ItemConsumeFailed onItemConsumeFailed;

	#endregion


	void Awake() {
	}

	public static bool Initialized
	{
		get { 
			return false; 
		}
	}

	public static void Purchase (string itemId) {
	}

	public static void Consume(string itemId) {
	}



}
