/*
 * Plays the third intro as a timed coroutine and then loads planet3level1. The follow camera
 * tracks the ship as it routes through five waypoints. The characters exchange a few lines, and
 * then the enemies are enabled. The ship shoots each enemy that still exists, and any survivors
 * are then killed outright. The arrays need at least three enemies, five waypoints and three text
 * objects. When debug is set, reaching each waypoint from wp0 to wp4 is logged.
 */
using UnityEngine;
using System.Collections;
using RaltaraFramework;

public class Intro3 : MonoBehaviour {
	// attributes ////////////////////////////////////////////////
	public bool				debug			= false;
	public Fader			fader			= null;
	public FollowCam		fcam			= null;
	public Ship				ship			= null;
	public Pod				pod				= null;
	public Exit				warpzone		= null;
	public Actor[]			enemies;
	public Transform[]		waypoints;
	public Window			leftChar		= null;
	public Window			rightChar		= null;
	public MeshRenderer		leftCharBalloon	= null;
	public MeshRenderer		rightCharBalloon= null;
	public TextMesh[]		text;
	
	// functions ////////////////////////////////////////////////
	void Start() {
		Window.CloseAllExceptTag("skip");
		StartCoroutine(Sequence());
		MusicPlayer.Instance.Play(3);
	}
	
	IEnumerator Sequence() {
		
		yield return new WaitForSeconds(2);
	
		// enter ship through warpzone
		warpzone.GetComponent<Entrance>().Enter(ship);
		// The camera starts following the ship as soon as it comes through the warpzone.
		fcam.follow = ship.gameObject;
		
		yield return new WaitForSeconds(2);
		
		// route ship
		ship.FlyTo(waypoints[0]);
		if (debug) Debug.Log ("wp0");
		
		yield return new WaitForSeconds(2);
		
		ship.FlyTo(waypoints[1]);
		if (debug) Debug.Log ("wp1");
		
		yield return new WaitForSeconds(2);
		
		// Clearing the goal stops the ship before the characters open.
		ship.FlyTo(null);
		
		yield return new WaitForSeconds(2);
		
		leftChar.Open();
		rightChar.Open();
		MusicPlayer.Instance.Play(5);
		
		yield return new WaitForSeconds(2);
		
		//  they havd a short talk
		rightCharBalloon.gameObject.SetActive(true);
		text[0].gameObject.SetActive(true);
		
		yield return new WaitForSeconds(2);
		
		rightCharBalloon.gameObject.SetActive(false);
		text[0].gameObject.SetActive(false);
		leftCharBalloon.gameObject.SetActive(true);
		text[1].gameObject.SetActive(true);
	
		yield return new WaitForSeconds(2);
		
		leftCharBalloon.gameObject.SetActive(false);
		text[1].gameObject.SetActive(false);
		leftChar.Close();
		rightChar.Close();
		
		yield return new WaitForSeconds(1);

		// initialize enemy ships
		foreach (Actor a in enemies) a.enabled = true;
		
		// ship find the enemy
		ship.FlyTo(waypoints[2]);
		if (debug) Debug.Log ("wp2");
		// The Unity object check is false once that enemy has been destroyed, so the ship only
		// shoots enemies still present.
		if (enemies[2]) ship.Shoot(enemies[2]);
		
		yield return new WaitForSeconds(3);
		
		// ship find the enemy
		ship.FlyTo(waypoints[3]);
		if (debug) Debug.Log ("wp3");
		if (enemies[1]) ship.Shoot(enemies[1]);
		
		yield return new WaitForSeconds(3);
		
		// ship find the enemy
		ship.FlyTo(waypoints[4]);
		if (debug) Debug.Log ("wp4");
		if (enemies[0]) ship.Shoot(enemies[0]);
		
		yield return new WaitForSeconds(2);
		if (enemies[0]) ship.Shoot(enemies[0]);
		
		yield return new WaitForSeconds(2);
		
		ship.FlyTo(null);

		if (enemies[0]) ship.Shoot(enemies[0]);
		
		// Any enemy still alive is killed and credited to the ship, so all of them are gone before
		// the closing dialogue. Entries already destroyed are skipped.
		foreach (Actor a in enemies) if (a != null) a.Die(ship);
		
		// Track 3 resumes here, replacing track 5 that started when the characters first opened.
		MusicPlayer.Instance.Play(3);
		
		yield return new WaitForSeconds(2);
		leftChar.Open();
		yield return new WaitForSeconds(1);
		leftCharBalloon.gameObject.SetActive(true);
		text[2].gameObject.SetActive(true);
		yield return new WaitForSeconds(3);
		leftCharBalloon.gameObject.SetActive(false);
		text[2].gameObject.SetActive(false);
		
		yield return new WaitForSeconds(1);
		leftChar.Close();
		yield return new WaitForSeconds(0.5f);
		
		// load next level
		Window.CloseAll();
		// Fading for 2.66 s before the load hides the scene change.
		fader.FadeIn();
		yield return new WaitForSeconds(2.66f);
		MusicPlayer.Instance.Stop();
		SceneLoader.LoadScene("planet3level1", 0.0f);
	}
}
