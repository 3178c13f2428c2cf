/*
 * On release, calls App.Continue and unmutes music, then closes every close window before opening
 * the open ones.
 */
using UnityEngine;

public class ContinueButton : Button
{
	public Window[] open;
	public Window[] close;

	public override void OnRelease()
	{
		App.Continue();
		MusicPlayer.Instance.Mute(false);
		foreach (Window w in close)
		{
			w.Close();
		}
		foreach (Window w in open)
		{
			w.Open();
		}
	}
}
