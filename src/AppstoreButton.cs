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
#if UNITY_ANDROID
		url = urlAndroid;
#elif UNITY_IPHONE
		url = urlIOS;
#elif UNITY_STANDALONE_OSX
		url = urlOSX;
#elif UNITY_STANDALONE_WIN
		url = urlWin;
#elif UNITY_NACL
		url = urlChrome;
#elif UNITY_STANDALONE_LINUX
		url = urlLinux;
#else
		url = urlWeb;
#endif
	}
	
	public override void OnRelease () {
		Application.OpenURL(url);
	}
}
