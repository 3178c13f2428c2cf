/*
 * Sets at startup whether the screen may auto-rotate to portrait and to landscape-left.
 */
using UnityEngine;

public class AllowRotation : MonoBehaviour
{
	public bool allowPortrait;
	public bool allowLandscape;
	
	void Start ()
	{
		Screen.autorotateToPortrait = allowPortrait;
		Screen.autorotateToLandscapeLeft = allowLandscape;
	}
}
