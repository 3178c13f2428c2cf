/*
 * Starts platform sign-in, loads the local player and the title scene, and shows the loading
 * screen. The sign-in callback destroys the object and, on success, copies the platform user name
 * to the player.
 */
using UnityEngine;

public class NativeSocialService : MonoBehaviour {

	public GameObject loadingScreen;

	// Use this for initialization
	void Awake () {


		DontDestroyOnLoad (gameObject);
	}

	void Start() {
		Social.localUser.Authenticate (Authenticated);

		Player.LocalPlayer.Load ();

		loadingScreen.SetActive (true);

		Application.LoadLevel ("title");
	}



	void Authenticated (bool success) {
		Destroy (gameObject);
		if (!success)
			return;
		
		Player.LocalPlayer.Screenname = Social.localUser.userName;
		
	}
}
