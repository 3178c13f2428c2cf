/*
 * On start, sets the saved "player.currency0" preference to 500.
 */
using UnityEngine;


	public class FreeCredits : MonoBehaviour
	{
		private void Start()
		{
			PlayerPrefs.SetInt ("player.currency0", 500);
		}
	}
