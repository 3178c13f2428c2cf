/*
 * Abstract actor whose Activate plays its sound, starts the boss music and enables its barriers.
 * When the boss is destroyed, it switches the music back and destroys those barriers.
 */
using UnityEngine;

public abstract class Boss : Actor {
	public Barrier[] barriers;

	public AudioClip activateSound;

	public void Activate() {
        audio.PlayOneShot(activateSound);

        // Start boss music
        MusicPlayer.Instance.Play(5);

		// Activate barriers
		foreach (Barrier barrier in barriers) {
			barrier.gameObject.SetActive(true);
		}
	}

	void OnDestroy() {
        // End boss music
        MusicPlayer.Instance.Play(3);

        // Deactivate barriers
		foreach (Barrier barrier in barriers) {
			// The barriers are destroyed rather than deactivated, so they do not outlive the boss.
			Destroy(barrier.gameObject);
		}

	}

}
