using UnityEngine;
using Xunit;

public class HelperTests : EngineTest
{
	static MoveTo Mover(string name, Vector3 from, Vector3 to, MoveTo.Cycle cycle, MoveTo.Method method)
	{
		MoveTo move = Make<MoveTo>(name, from);
		move.target = Make(name + " target", to).transform;
		move.speed = 1;
		move.cycle = cycle;
		move.moveMethod = method;
		return move;
	}

	[Fact]
	public void MoveToMovesOnceOrPingPongsAndRestartsItsLegWhenEnabledAgain()
	{
		MoveTo once = null, pingPong = null, sine = null;
		Scene(() => {
			once = Mover("once", Vector3.zero, new Vector3(4, 0, 0), MoveTo.Cycle.Once, MoveTo.Method.Linear);
			pingPong = Mover("ping pong", new Vector3(0, 5, 0), new Vector3(2, 5, 0), MoveTo.Cycle.PingPong, MoveTo.Method.Linear);
			sine = Mover("sine", new Vector3(0, -5, 0), new Vector3(4, -5, 0), MoveTo.Cycle.Once, MoveTo.Method.Sine);
		});
		Steps(1);
		Run(2);
		Assert.Equal(2, once.transform.position.x, 1);
		Assert.Equal(2, sine.transform.position.x, 1);
		Run(1);
		Assert.Equal(1, pingPong.transform.position.x, 1);
		Assert.True(sine.transform.position.x > 3);

		once.enabled = false;
		Run(5);
		once.enabled = true;
		Steps(1);
		Assert.True(once.transform.position.x < 1, "x " + once.transform.position.x);
		Run(5);
		Assert.Equal(new Vector3(4, 0, 0), once.transform.position);
	}

	[Fact]
	public void TextureAnimStepsLinearlyOrPingPongs()
	{
		Texture[] frames = { new Texture(), new Texture(), new Texture() };
		TextureAnim linear = null, pingPong = null;
		Scene(() => {
			linear = Make<TextureAnim>("linear");
			pingPong = Make<TextureAnim>("ping pong");
			foreach (TextureAnim anim in new[] { linear, pingPong }) {
				anim.gameObject.AddComponent<MeshRenderer>();
				anim.textures = frames;
				anim.delay = 0;
			}
			pingPong.type = TextureAnim.AnimType.PingPong;
		});
		Steps(1);
		int[] linearFrames = { 1, 2, 0, 1 }, pingPongFrames = { 1, 2, 1, 0, 1 };
		foreach (int f in linearFrames) {
			linear.NextFrame();
			Assert.Same(frames[f], linear.renderer.material.GetTexture("_MainTex"));
		}
		foreach (int f in pingPongFrames) {
			pingPong.NextFrame();
			Assert.Same(frames[f], pingPong.renderer.material.GetTexture("_MainTex"));
		}
		linear.SetFrame(0);
		linear.SwitchDirection();
		linear.NextFrame();
		Assert.Same(frames[2], linear.renderer.material.GetTexture("_MainTex"));

		linear.delay = 0.5f;
		Run(0.6f);
		Assert.Same(frames[1], linear.renderer.material.GetTexture("_MainTex"));
	}

	[Fact]
	public void ScreenHelpersFitTheScreen()
	{
		Aligner aligner = null;
		FitToScreen fit = null;
		Scene(() => {
			MainCamera();
			aligner = Make<Aligner>("right edge", new Vector3(5, 2, 0));
			fit = Make<FitToScreen>("fit");
			fit.transform.localScale = new Vector3(2, 2, 2);
			AllowRotation rotation = Make<AllowRotation>("rotation");
			rotation.allowLandscape = true;
		});
		Host.SetScreen(1024, 768);
		Steps(1);
		Assert.Equal(5, aligner.transform.position.x, 3);
		Assert.Equal(2, fit.transform.localScale.x, 3);
		Assert.True(Screen.autorotateToLandscapeLeft);
		Assert.False(Screen.autorotateToPortrait);
		Host.SetScreen(1280, 720);
		Steps(1);
		Assert.Equal(5 + 5 * (1280f / 720 - 4f / 3), aligner.transform.position.x, 3);
		Host.SetScreen(768, 1024);
		Steps(1);
		Assert.Equal(2 * 0.75f * 0.75f, fit.transform.localScale.x, 3);
	}

	[Fact]
	public void MotionHelpersMoveRotateAndToggle()
	{
		Rotate rotate = null;
		RotateTo rotateTo = null;
		MoveRotate moveRotate = null;
		Toggle toggle = null;
		Switch switcher = null;
		Oscillate pulse = null;
		SwingPhysical swing = null;
		GameObject parent = null;
		Scene(() => {
			rotate = Make<Rotate>("rotate");
			rotate.ROTATE_Z = 90;
			rotateTo = Make<RotateTo>("rotate to");
			rotateTo.MAX_ROT = 20;
			rotateTo.ROTATE_SPEED = 40;
			moveRotate = Make<MoveRotate>("move rotate");
			moveRotate.move = new Vector3(1, 0, 0);
			toggle = Make<Toggle>("toggle");
			toggle.obj = new[] { Make("a"), Make("b") };
			toggle.obj[1].SetActive(false);
			toggle.interval = 0.5f;
			switcher = Make<Switch>("switch");
			switcher.obj = new[] { Make("first"), Make("second") };
			switcher.obj[1].SetActive(false);
			pulse = Make<Oscillate>("pulse");
			pulse.gameObject.AddComponent<MeshRenderer>();
			pulse.minOpacity = 0.2f;
			pulse.maxOpacity = 2;
			swing = Make<SwingPhysical>("swing");
			swing.gameObject.AddComponent<Rigidbody>().useGravity = false;
			swing.force = new Vector3(1, 0, 0);
			swing.reverseTime = 1;
			parent = Make("parent");
			GameObject child = Make("fix", new Vector3(3, 1, 0));
			child.transform.parent = parent.transform;
			child.AddComponent<FixObject>();
			LookAt look = Make<LookAt>("look", new Vector3(0, -10, 0));
			look.lookAt = Make("at", new Vector3(1, -10, 0)).transform;
		});
		Run(1);
		Assert.Equal(90, rotate.transform.eulerAngles.z, 1);
		Assert.True(new Vector3(1, 0, 0) == moveRotate.transform.position);
		float z = rotateTo.transform.eulerAngles.z;
		Assert.True(z < 21 && z > 0, "z " + z);
		Assert.False(toggle.obj[0].activeSelf);
		Assert.True(toggle.obj[1].activeSelf);
		Assert.Equal(1, pulse.maxOpacity);
		Assert.InRange(pulse.renderer.material.color.a, 0.2f, 1);
		Assert.True(new Vector3(3, 1, 0) == parent.transform.position);
		Assert.True(new Vector3(1, 0, 0) == ((LookAt)Object.FindObjectOfType(typeof(LookAt))).transform.up);
		Run(1);
		Assert.InRange(swing.rigidbody.velocity.x, -0.2f, 0.2f);

		switcher.Prev();
		Assert.Equal(0, switcher.Index);
		switcher.Next();
		switcher.Next();
		Assert.Equal(1, switcher.Index);
		Assert.True(switcher.obj[1].activeSelf);
		Assert.False(switcher.obj[0].activeSelf);
	}

	[Fact]
	public void ToolkitColoursAndRelayersAWholeTree()
	{
		GameObject root = Make("root");
		GameObject child = Make("child");
		child.transform.parent = root.transform;
		child.AddComponent<MeshRenderer>();
		child.layer = 9;
		root.layer = 2;
		Toolkit.SetColorRecursively(root.transform, "_Color", Color.red);
		Toolkit.ChangeLayerRecursively(root.transform, 12);
		Assert.Equal(1, child.GetComponent<MeshRenderer>().material.color.r);
		Assert.Equal(0, child.GetComponent<MeshRenderer>().material.color.g);
		Assert.Same(child.GetComponent<MeshRenderer>(), Toolkit.FindRenderer(root.transform));
		Assert.Null(Toolkit.FindRenderer(child.transform));
		Assert.Equal(12, child.layer);
		Assert.Equal(2, root.layer);
	}

	[Fact]
	public void SignedAnglesTakeTheSignOfTheTurnAboutUp()
	{
		Vector3 x = new Vector3(1, 0, 0), y = new Vector3(0, 1, 0), z = new Vector3(0, 0, 1);
		Assert.Equal(90, SpaceBoss.Angle(x, y, z), 3);
		Assert.Equal(-90, SpaceBoss.Angle(y, x, z), 3);
		Assert.Equal(0, SpaceBoss.Angle(x, x * 2, z), 3);
		Assert.Equal(0, SpaceBoss.Angle(x, y, x), 3);
		Assert.Equal(90, ThrustActor.DeltaAngle(x, y, z), 3);
		Assert.Equal(-45, ThrustActor.DeltaAngle(y, new Vector3(1, 1, 0), z), 3);
	}

	[Fact]
	public void DebugScriptsLogWhatTheyTry()
	{
		Scene(() => {
			Make<TouchTest>("touch test");
			Make<Sine>("sine");
			Make<ExpTest>("exp test").x = 2;
			Make<StrinTest>("string test");
			Make<ArrayTest>("array test");
			Make<FreeCredits>("free credits");
		});
		Host.SetTouches(new Touch(3, new Vector2(1, 1), TouchPhase.Began));
		Steps(1);
		Assert.True(Logged("  -- touch fingerId=3 phase=Began"));
		Assert.True(Logged(" 1"));
		Assert.True(Logged("4"));
		Assert.True(Logged("True"));
		Assert.Equal(500, PlayerPrefs.GetInt("player.currency0"));
	}
}
