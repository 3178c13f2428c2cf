/*
 * Plays a longer scripted intro as one coroutine of timed steps. The mothership warps in and fires
 * missiles at three targets, then warps out. Its pods launch and are then destroyed. After that
 * the two characters talk through text[0] to text[6]. Next the mothership turns back, the ship
 * flies to the warpzone, and planet1level1 loads. The run takes about 58.7 seconds. The inspector
 * arrays must hold at least three targets and seven text objects, or the coroutine throws partway
 * through.
 */
using UnityEngine;
using System.Collections;
using RaltaraFramework;

public class Intro2 : MonoBehaviour {
	// attributes ////////////////////////////////////////////////
	public MusicPlayer		music			= null;
	public Fader			fader			= null;
	public Mothership		mothership		= null;
	public Ship				ship			= null;
	public Actor[]			targets;
	public MoveTo[]			pods;
	public Exit				warpzone		= null;
	public Window			leftChar		= null;
	public Window			rightChar		= null;
	public GameObject		leftCharBalloon	= null;
	public GameObject		rightCharBalloon= null;
	public GameObject[]		text;
	
	// functions ////////////////////////////////////////////////
	void Start() {
		Window.CloseAllExceptTag("skip");
		StartCoroutine(Sequence());
		music.Play(3);
	}
	IEnumerator Sequence() {
		// The music track switches at 8.5 s, while the missiles are fired at 12 s, 14.5 s and 17
		// s.
		yield return new WaitForSeconds(7);
		
		// open warp hole
		warpzone.GetComponent<Entrance>().Enter(mothership);
		yield return new WaitForSeconds(1.5f);
		music.Play(5);
		
		yield return new WaitForSeconds(3.5f);
		
		// mothership fires at asteroids
		mothership.LaunchMissile(targets[0]);
		yield return new WaitForSeconds(2.5f);
		mothership.LaunchMissile(targets[1]);
		yield return new WaitForSeconds(2.5f);
		mothership.LaunchMissile(targets[2]);
		yield return new WaitForSeconds(3);
		
		// mothership goes into warp
		mothership.GetComponent<MoveTo>().enabled = true;
		
		yield return new WaitForSeconds(2);
		
		// the pods are launched
		foreach (MoveTo pod in pods)
			pod.enabled = true;
		yield return new WaitForSeconds(2);
		
		// the pods go into warp too
		foreach (MoveTo pod in pods)
			Destroy(pod.gameObject);
		
		yield return new WaitForSeconds(1);
		
		leftChar.Open();
		yield return new WaitForSeconds(1);
		// The left balloon shows text[0] and then text[1], each for 2 s, before the right
		// character takes over with text[2] to text[4].
		leftCharBalloon.SetActive(true);
		text[0].SetActive(true);
		yield return new WaitForSeconds(2);
		text[0].SetActive(false);
		text[1].SetActive(true);
		yield return new WaitForSeconds(2);
		leftCharBalloon.SetActive(false);
		text[1].SetActive(false);
		
		rightChar.Open();
		yield return new WaitForSeconds(2);
		rightCharBalloon.SetActive(true);
		text[2].SetActive(true);
		yield return new WaitForSeconds(2);
		text[2].SetActive(false);
		text[3].SetActive(true);
		yield return new WaitForSeconds(2);
		text[3].SetActive(false);
		text[4].SetActive(true);
		yield return new WaitForSeconds(3);
		text[4].SetActive(false);
		rightCharBalloon.SetActive(false);
		
		yield return new WaitForSeconds(2);
		
		// The right character stays open while the left character speaks text[5] and text[6]; it
		// closes only after that.
		leftCharBalloon.SetActive(true);
		text[5].SetActive(true);
		yield return new WaitForSeconds(2);
		text[5].SetActive(false);
		text[6].SetActive(true);
		yield return new WaitForSeconds(2);
		text[6].SetActive(false);
		leftCharBalloon.SetActive(false);
		yield return new WaitForSeconds(2);
		rightChar.Close();
		yield return new WaitForSeconds(1);
		
		// re-enable mothership and let it fly away
		mothership.collider.enabled = true;
		mothership.GetComponent<MoveTo>().Reverse();
		
		yield return new WaitForSeconds(3);
		
		leftChar.Close();
		yield return new WaitForSeconds(1);
		
		// re-enable ship and let it fly away
		ship.rigidbody.isKinematic = false;
		ship.FlyTo(warpzone.transform);
		yield return new WaitForSeconds(4);
		
		// load level
		Window.CloseAll();
		// The fade runs for 2.66 s before the music stops and planet1level1 loads.
		fader.FadeIn();
		yield return new WaitForSeconds(2.66f);
		music.Stop();
		SceneLoader.LoadScene("planet1level1", 0.0f);
	}
}
