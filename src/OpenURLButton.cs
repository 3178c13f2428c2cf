/*
 * Opens the configured url through Application.OpenURL on release.
 */
using UnityEngine;

public class OpenURLButton : Button {

	public string url;
	
	public override void OnRelease() {

		Application.OpenURL (url);
	
	}
	
}
