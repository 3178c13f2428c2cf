/*
 * Plays a scripted intro as one coroutine of timed steps, then loads planet1level1. The ship
 * enters through the warpzone, flies toward waypoints[0], stops, and then the left character says
 * two lines. After that the ship flies back to the warpzone and the screen fades. The whole
 * sequence runs about 26.7 seconds. It needs at least one waypoint and two text objects.
 */
using UnityEngine;
using System.Collections;
using RaltaraFramework;

public class Intro1 : MonoBehaviour {
	// attributes ////////////////////////////////////////////////
	public MusicPlayer		music			= null;
	public Fader			fader			= null;
	public Ship				ship			= null;
	public Pod				pod				= null;
	public Exit				warpzone		= null;
	public Transform[]		waypoints;
	public Window			leftChar		= null;
	public Window			rightChar		= null;
	public GameObject		leftCharBalloon	= null;
	public GameObject		rightCharBalloon= null;
	public GameObject[]		text;

	// functions ////////////////////////////////////////////////
	void Start() {
		// Every window except those tagged "skip" is closed, so a skip control can stay visible
		// during the intro.
		Window.CloseAllExceptTag("skip");
		StartCoroutine(Sequence());
		music.Play(3);
	}
	
	IEnumerator Sequence() {
		
		yield return new WaitForSeconds(3);
		
		// enter ship through warpzone
		warpzone.GetComponent<Entrance>().Enter(ship);
		
		yield return new WaitForSeconds(3);
		
		// fly towards nearby asteroid and away
		ship.GetComponent<MoveTo>().enabled = true;
		ship.FlyTo(waypoints[0]);
		
		yield return new WaitForSeconds(2);
		
		// FlyTo(null) clears the ship's goal, so its update stops steering and thrusting toward a
		// waypoint.
		ship.GetComponent<MoveTo>().enabled = false;
		ship.FlyTo(null);
		
		yield return new WaitForSeconds(3);
		
		// say something
		leftChar.Open();
		yield return new WaitForSeconds(2);
		leftCharBalloon.SetActive(true);
		text[0].SetActive(true);
		yield return new WaitForSeconds(3);
		text[0].SetActive(false);
		text[1].SetActive(true);
		yield return new WaitForSeconds(3);
		leftCharBalloon.SetActive(false);
		text[1].SetActive(false);
		leftChar.Close();
		yield return new WaitForSeconds(2);
		
		// fly back
		ship.rigidbody.isKinematic = false;
		ship.FlyTo(warpzone.transform);
		yield return new WaitForSeconds(3);
		
		// load next level
		Window.CloseAll();
		// The 2.66 s wait lets the fade finish before the music stops and the scene changes.
		fader.FadeIn();
		yield return new WaitForSeconds(2.66f);
		music.Stop();
		SceneLoader.LoadScene("planet1level1", 0.0f);
	}
}
