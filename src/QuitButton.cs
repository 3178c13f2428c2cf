/*
 * On release, calls App.Continue, then loads the title level.
 */
using UnityEngine;

public class QuitButton : Button
{
	public override void OnRelease()
	{
		App.Continue();
		Application.LoadLevel("title");
	}
}
