/*
 * Shows the local player's actor health as a green, yellow or red gauge and loops a warning sound
 * while health is low. The sound stops on that actor's death and on app pause. The static Actor
 * and App events drive it, and OnDestroy removes the handlers Start added.
 */
using UnityEngine;

public class HealthGauge : Gauge {

	// Use this for initialization
	void Start () {
	
		Actor.ActorHealed += OnActorHealthChanged;
		Actor.ActorDamaged += OnActorHealthChanged;
		Actor.ActorDied += OnActorDied;

		App.AppPaused += OnAppPaused;
		App.AppRestarted += OnAppRestarted;

		renderer.material.SetColor ("_Color", Color.green);

	}
	
	void OnDestroy() {
		
		Actor.ActorHealed -= OnActorHealthChanged;
		Actor.ActorDamaged -= OnActorHealthChanged;
		Actor.ActorDied -= OnActorDied;

		App.AppPaused -= OnAppPaused;
		App.AppRestarted -= OnAppRestarted;

	}

	void OnActorHealthChanged (Actor a, float change, float health, float maxHealth) {

		if (a != Player.LocalPlayer.Actor)
			return;

		// Fraction of full health: for example, 20 of 100 gives 0.2, which turns the gauge red and
		// starts the sound. From 0.25 up to 0.5 it is yellow, otherwise green.
		float gauge = health/maxHealth;


		SetGauge (gauge);
		if (gauge < 0.25F) {
			renderer.material.SetColor ("_Color", Color.red);

			if (!audio.isPlaying)
				audio.Play ();

		} else if (gauge < .5) {
			renderer.material.SetColor ("_Color", Color.yellow);
			audio.Stop ();
		} else {
			renderer.material.SetColor ("_Color", Color.green);
			audio.Stop ();
		}

		if (health <= 0 )
			audio.Stop ();

	}

	void OnActorDied(Actor a, Actor killedBy, int x) {

		if (a != Player.LocalPlayer.Actor)
			return;
		

		audio.Stop ();
	}

	void OnAppPaused() {
		audio.Stop ();
	}

	void OnAppRestarted() {
	}
}
