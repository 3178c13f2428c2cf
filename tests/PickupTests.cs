/*
 * Places an energy station and a bonus in the level and moves the ship onto them, checking the
 * recharge, the points and what each shows.
 */
using UnityEngine;
using Xunit;

public class PickupTests : LevelTest
{
	[Fact]
	public void EnergyStationRechargesTheShipUntilFullOrDrained()
	{
		Energy energy = null;
		Texture[] icons = { new Texture(), new Texture(), new Texture(), new Texture() };
		Scene(() => {
			BuildLevel();
			energy = Make<Energy>("energy", new Vector3(-5, 0, 0));
			energy.energy = 30;
			energy.transfer = 30;
			energy.particles = Make<ParticleSystem>("beam");
			energy.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "charge" };
			energy.gameObject.AddComponent<MeshRenderer>();
			energy.gameObject.AddComponent<TextureAnim>().textures = icons;
			energy.GetComponent<TextureAnim>().delay = 0;
			Sensor<EnergySensor>(energy, 2);
		});
		// Kinematic, the ship stays where the test places it regardless of forces.
		ship.rigidbody.isKinematic = true;
		Steps(1);
		Assert.False(energy.particles.enableEmission);
		// Health 50 with a 30-energy store: half a second later it reads 60 to 66, then 80 once
		// the store is drained, when emission stops and the last of the four icons shows.
		ship.ReduceHealthBy(50);
		ship.transform.position = new Vector3(-5, 0, 0);
		Run(0.5f);
		Assert.True(energy.particles.enableEmission);
		Assert.True(energy.audio.isPlaying);
		Assert.InRange(Field<float>(ship, "health"), 60, 66);
		Assert.Same(icons[1], energy.renderer.material.GetTexture("_MainTex"));
		Run(1);
		Assert.Equal(80, Field<float>(ship, "health"), 0);
		Assert.False(energy.particles.enableEmission);
		Assert.Same(icons[3], energy.renderer.material.GetTexture("_MainTex"));

		ship.transform.position = Vector3.zero;
		Steps(2);
		Assert.False(energy.audio.isPlaying);
	}

	[Fact]
	public void BonusGivesPointsAndIsCounted()
	{
		Bonus bonus = null;
		BonusCounter counter = null;
		Scene(() => {
			BuildLevel();
			bonus = Body<Bonus>("bonus", new Vector3(0, 3, 0), 1);
			bonus.collectPoints = 100;
			bonus.collectEffect = Prefab<Effect>("sparkle");
			Sensor<Sensor>(bonus, 0.5f);
			counter = Make<BonusCounter>("bonuses");
			counter.gameObject.AddComponent<TextMesh>();
		});
		ship.rigidbody.isKinematic = true;
		Steps(1);
		// Within three steps the bonus is gone, 100 points are added, the counter reads 1 and an
		// effect exists.
		ship.transform.position = new Vector3(0, 3, 0);
		Steps(3);
		Assert.False(bonus);
		Assert.Equal(100, Player.LocalPlayer.Score);
		Assert.Equal("1", counter.GetComponent<TextMesh>().text);
		Assert.NotNull(Object.FindObjectOfType(typeof(Effect)));
	}
}
