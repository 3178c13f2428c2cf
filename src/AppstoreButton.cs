using UnityEngine;
using RaltaraFramework;

public class AppstoreButton : Button {
	// attributes ////////////////////////////////////////////////
	private string url			= null;
	public  string urlWeb		= "http://";
	public  string urlAndroid	= "http://";
	public  string urlIOS		= "http://";
	public  string urlOSX		= "http://";
	public  string urlWin		= "http://";
	public  string urlChrome	= "http://";
	public  string urlLinux		= "http://";
	
	// functions ////////////////////////////////////////////////
	void Start() {
		url = urlAndroid;
	}
	
	public override void OnRelease () {
		Application.OpenURL(url);
	}
}
