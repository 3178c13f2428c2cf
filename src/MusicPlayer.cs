using UnityEngine;
using System.Collections;

/**
 * Plays the game's music tracks on its AudioSource; Instance is the current scene's player.
 */
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour {

	public bool debug = false;
	public AudioClip[] tracks;

	private static MusicPlayer instance;
	private int fade; // Play and Stop end the fades before them

	public static MusicPlayer Instance {
		get { return instance; }
	}

	void Awake() {
		instance = this;
	}

	public void Play(int track) {
		if (debug)
			Debug.Log(name + ".Play() " + track);
		fade++;
		audio.clip = tracks[track];
		audio.volume = 1;
		audio.Play();
	}

	public void Stop() {
		fade++;
		audio.Stop();
	}

	public void Mute(bool mute) {
		audio.mute = mute;
	}

	public void FadeToVolume(float volume, float seconds) {
		StartCoroutine(Fade(volume, seconds, fade));
	}

	IEnumerator Fade(float volume, float seconds, int id) {
		float speed = Mathf.Abs(volume - audio.volume) / seconds;
		while (id == fade && audio.volume != volume) {
			audio.volume = Mathf.MoveTowards(audio.volume, volume, speed * Time.deltaTime);
			yield return null;
		}
	}
}
