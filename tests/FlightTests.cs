using UnityEngine;
using Xunit;

public class FlightTests : LevelTest
{
	static GameCamera Steering(GameCamera.TouchMode mode)
	{
		GameObject cam = Make("game camera", new Vector3(0, 0, -10));
		GameCamera steering = cam.AddComponent<GameCamera>();
		steering.ship = ship;
		steering.mode = mode;
		cam.AddComponent<Jiggler>().jiggleX = true;
		return steering;
	}

	static void Hold(float x, float y, int frames)
	{
		Host.SetTouches(new Touch(1, new Vector2(x, y), TouchPhase.Began));
		Host.Step(Frame);
		for (int i = 0; i < frames; i++) {
			Host.SetTouches(new Touch(1, new Vector2(x, y), TouchPhase.Stationary));
			Host.Step(Frame);
		}
		Host.SetTouches(new Touch(1, new Vector2(x, y), TouchPhase.Ended));
		Host.Step(Frame);
	}

	[Fact]
	public void HeldTouchThrustsTapShootsAndAKillScores()
	{
		ScoreCounter score = null;
		Actor enemy = null;
		Scene(() => {
			BuildLevel();
			Steering(GameCamera.TouchMode.Onscreen);
			score = Make<ScoreCounter>("score");
			score.gameObject.AddComponent<TextMesh>();
			enemy = Body<Box>("enemy", new Vector3(5, 0, 0), 10);
			SetField(enemy, "points", 50);
		});
		Steps(1);
		Hold(512, 740, 30);
		Assert.True(ship.rigidbody.velocity.y > 1);

		ship.rigidbody.velocity = Vector3.zero;
		ship.transform.position = Vector3.zero;
		ship.transform.rotation = Quaternion.identity;
		Tap(1000, 384);
		Run(1);
		Assert.False(enemy);
		Assert.Equal(50, Player.LocalPlayer.Score);
		Body<Box>("other", Vector3.zero, 1).Die(null);
		Assert.Equal(50, Player.LocalPlayer.Score);
		Run(1);
		Assert.Equal("50", score.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void JoysticksThrustAndShoot()
	{
		Joystick left = null, right = null;
		Scene(() => {
			BuildLevel();
			GameCamera steering = Steering(GameCamera.TouchMode.Joysticks);
			steering.joyL = left = Make<Joystick>("left", new Vector3(-4, -3, 0));
			steering.joyR = right = Make<Joystick>("right", new Vector3(4, -3, 0));
			left.gameObject.AddComponent<BoxCollider>();
			right.gameObject.AddComponent<BoxCollider>();
		});
		Steps(1);
		Vector3 l = Camera.main.WorldToScreenPoint(left.transform.position);
		Host.SetTouches(new Touch(0, new Vector2(l.x, l.y), TouchPhase.Began));
		Steps(1);
		for (int i = 0; i < 20; i++) {
			Host.SetTouches(new Touch(0, new Vector2(l.x, l.y + 300), TouchPhase.Moved));
			Steps(1);
		}
		Assert.True(left.IsClicked());
		Assert.Equal(1, left.GetAxisY(), 3);
		Assert.True(ship.rigidbody.velocity.y > 1);
		Host.SetTouches(new Touch(0, new Vector2(l.x, l.y + 300), TouchPhase.Ended));
		Steps(2);
		Assert.False(left.IsClicked());
		Assert.Equal(0, left.GetAxisY(), 3);

		Vector3 r = Camera.main.WorldToScreenPoint(right.transform.position);
		Host.SetTouches(new Touch(2, new Vector2(r.x, r.y), TouchPhase.Began));
		Steps(1);
		for (int i = 0; i < 2; i++) {
			Host.SetTouches(new Touch(2, new Vector2(r.x + 300, r.y), TouchPhase.Moved));
			Steps(1);
		}
		Assert.NotNull(Object.FindObjectOfType(typeof(Bullet)));
	}

	[Fact]
	public void HealthGaugeColoursAndWarnsAndTheCameraJigglesOnAHeavyHit()
	{
		HealthGauge gauge = null;
		GameCamera steering = null;
		Scene(() => {
			BuildLevel();
			steering = Steering(GameCamera.TouchMode.Onscreen);
			gauge = Make<HealthGauge>("gauge");
			gauge.transform.localScale = new Vector3(4, 1, 1);
			gauge.gameObject.AddComponent<MeshRenderer>();
			gauge.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "alarm" };
		});
		Steps(1);
		Color colour = gauge.renderer.material.GetColor("_Color");
		Assert.Equal(Color.green.g, colour.g);

		ship.Damage(60, null);
		Assert.Equal(1.6f, gauge.transform.localScale.x, 3);
		Assert.Equal(Color.yellow.g, gauge.renderer.material.GetColor("_Color").g);
		Assert.True(Field<float>(steering.GetComponent<Jiggler>(), "duration") > 0);

		ship.Damage(-20, null);
		Assert.True(Logged("damage should not be a negative value"));
		ship.Damage(20, null);
		Assert.Equal(Color.red.r, gauge.renderer.material.GetColor("_Color").r);
		Assert.True(gauge.audio.isPlaying);
		ship.Heal(70);
		Assert.False(gauge.audio.isPlaying);
		Assert.Equal(Color.green.g, gauge.renderer.material.GetColor("_Color").g);
		Assert.Equal(3.6f, gauge.transform.localScale.x, 3);
	}

	[Fact]
	public void FollowCamFollowsAndTouchpadReportsItsDirection()
	{
		FollowCam follow = null;
		Touchpad pad = null;
		Scene(() => {
			BuildLevel();
			follow = Make<FollowCam>("follow", new Vector3(0, 0, -5));
			follow.follow = ship.gameObject;
			pad = Make<Touchpad>("pad", new Vector3(3, 0, 0));
			pad.gameObject.AddComponent<BoxCollider>();
			pad.gameObject.AddComponent<MeshRenderer>();
		});
		int touched = 0, released = 0;
		Touchpad.TouchpadTouched += p => touched++;
		Touchpad.TouchpadReleased += p => released++;
		Steps(1);
		ship.transform.position = new Vector3(2, 3, 0);
		Steps(1);
		Assert.Equal(new Vector3(2, 3, -5), follow.transform.position);

		Vector3 c = Camera.main.WorldToScreenPoint(pad.transform.position);
		Host.SetTouches(new Touch(0, new Vector2(c.x, c.y), TouchPhase.Began));
		Steps(1);
		Host.SetTouches(new Touch(0, new Vector2(c.x + 500, c.y), TouchPhase.Moved));
		Steps(1);
		Assert.True(pad.IsTouched());
		Assert.Equal(1, pad.GetAxisX(), 3);
		Assert.Equal(Color.red.r, pad.renderer.material.GetColor("_Color").r);
		Host.SetTouches(new Touch(0, new Vector2(c.x + 500, c.y), TouchPhase.Ended));
		Steps(1);
		Assert.False(pad.IsTouched());
		Assert.Equal(1, touched);
		Assert.Equal(1, released);
	}

	[Fact]
	public void BulletsSkipTheirLauncherItsShieldIgnoringActorsAndSensors()
	{
		Actor target = null, ignoring = null;
		Shield shield = null;
		GameObject sensor = null;
		Scene(() => {
			BuildLevel();
			target = Body<Box>("target", new Vector3(3, 0, 0), 100);
			ignoring = Body<Box>("ignoring", new Vector3(-3, 0, 0), 100);
			ignoring.gameObject.AddComponent<BulletIgnore>().ignoreBulletsFrom = new Actor[] { ship };
			shield = Make<Shield>("shield", new Vector3(0, 3, 0));
			shield.gameObject.AddComponent<BoxCollider>();
			shield.user = ship;
			sensor = Make("sensor", new Vector3(0, -3, 0));
			sensor.AddComponent<SphereCollider>().isTrigger = true;
		});
		Steps(1);
		foreach (Vector3 direction in new[] { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up }) {
			Assert.NotNull(ship.Shoot(direction));
			Steps(1);
		}
		Run(1);
		Assert.Equal(90, Field<float>(target, "health"), 3);
		Assert.Equal(100, Field<float>(ignoring, "health"), 3);
		Assert.Equal(100, Field<float>(ship, "health"), 3);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(Bullet)).Length);
	}
}
