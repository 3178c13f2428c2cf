using UnityEngine;

public class Energy : MonoBehaviour {
	public ParticleSystem particles;
	public float energy;
	public float transfer;

	private float maxEnergy;

	// Use this for initialization
	void Start () {
        maxEnergy = energy;
		particles.enableEmission = false;
	}

	// Transfer some energy from this to exploder ship
	public void TransferEnergy(Ship ship){
		if (!App.IsRunning())
			return;

		// Stop emission if no more energy to transfer
		if (ship.IsFullyHealed() || energy <= 0) {// Nothing to do
			particles.enableEmission = false;
			return;
		}

		// Transfer energy from this to yrExplorer
		ship.Heal(transfer*Time.deltaTime);
		energy -= transfer * Time.deltaTime;

		// Turn on particles on contact
		particles.transform.LookAt (ship.transform);
		particles.enableEmission = true;

		// Color icon green
		TextureAnim t = GetComponent<TextureAnim>();
		int frame = t.NumFrames - Mathf.RoundToInt(energy/maxEnergy * t.NumFrames) - 1;
		frame = Mathf.Clamp(frame, 0, t.NumFrames-1);
		t.SetFrame(frame);

		if (!audio.isPlaying)
			audio.Play ();	
	}

	public void OnSensorEnter(Collider other){
		Ship ship = other.GetComponent<Ship>();
		if (ship) {
			TransferEnergy(ship);
		}
	}

	public void OnSensorExit(Collider other){
		Ship ship = other.GetComponent<Ship>();
		if (ship) {
			particles.enableEmission = false;
			audio.Stop ();
		}
	}
}
