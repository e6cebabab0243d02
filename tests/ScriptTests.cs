/*
 * Builds a small scene for each script, sends it trigger messages, advances Engine.Run and asserts
 * on active flags, colours, positions and the captured console log. xUnit makes a new instance for
 * each test, so the constructor gives every test an empty scene, a fresh log and a player carrying
 * a motor, an input controller and a collider; Enter and Exit pass that collider as the trigger
 * argument. Time and the frame count are never reset, so the checks use durations measured from
 * the start of each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	/// <summary>
	/// Collects all console output, so Debug.Log and the logging components write here.
	/// </summary>
	private readonly StringWriter log = new StringWriter();
	private readonly GameObject player;
	private readonly CharacterMotor motor;
	private readonly FPSInputController input;
	private readonly Collider collider;

	public ScriptTests()
	{
		// Capture comes first so that the "LoadLevel 0" line lands in this test's log. LoadLevel
		// then clears the scene, so objects from earlier tests get no frames and Find cannot reach
		// them, and it resets loadedLevel to 0.
		Console.SetOut(log);
		Application.LoadLevel(0);
		player = new GameObject("player");
		motor = player.AddComponent<CharacterMotor>();
		input = player.AddComponent<FPSInputController>();
		collider = player.AddComponent<Collider>();
	}

	/// <summary>
	/// Sends the message without running any frames; each test advances time itself.
	/// </summary>
	private void Enter(Component trigger)
	{
		trigger.gameObject.SendMessage("OnTriggerEnter", collider);
	}

	private void Exit(Component trigger)
	{
		trigger.gameObject.SendMessage("OnTriggerExit", collider);
	}

	private int Logged(string text)
	{
		// Counts occurrences: a log holding the text twice splits into three parts, giving 2.
		return log.ToString().Split(text).Length - 1;
	}

	private static GameObject Overlay(string name, float alpha)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<Renderer>().material.color = new Color(0, 0, 0, alpha);
		return o;
	}

	private static float Alpha(GameObject o)
	{
		return o.renderer.material.color.a;
	}

	/// <summary>
	/// The altcam objects start hidden. The closing 0.1 s, six frames, runs each new script's Start
	/// before any trigger is entered.
	/// </summary>
	private static (TactileManager, ShowerEnter) House()
	{
		new GameObject("MainCameraupper").AddComponent<AudioSource>();
		new GameObject("urinateeffect").AddComponent<Animation>();
		TactileManager tactiles = new GameObject("Tactiles").AddComponent<TactileManager>();
		tactiles.altcam = new GameObject("altcam");
		tactiles.altcam.active = false;
		tactiles.altcam2 = new GameObject("altcam2");
		tactiles.altcam2.active = false;
		tactiles.imagemat = new Material();
		ShowerEnter shower = new GameObject("showertrigger").AddComponent<ShowerEnter>();
		shower.shower = new GameObject("shower");
		shower.shower.AddComponent<ParticleEmitter>();
		shower.showeroverlay = Overlay("showeroverlay", 0);
		Engine.Run(0.1f);
		return (tactiles, shower);
	}

	/// <summary>
	/// Unlike the Example scene, the collision and bedroom objects start active, and no frame runs
	/// until the test's own first run.
	/// </summary>
	private FadeIn FadeInScene()
	{
		FadeIn fade = Overlay("screenfade", 1).AddComponent<FadeIn>();
		fade.p = player;
		fade.collisionalt = new GameObject("collisionalt");
		fade.collisionnorm = new GameObject("collisionnorm");
		fade.collisionaltkitchen = new GameObject("collisionaltkitchen");
		fade.bedroomste1 = new GameObject("bedroomste1");
		fade.bedroomste2 = new GameObject("bedroomste2");
		fade.windowlayer = Overlay("windowlayer", 0);
		return fade;
	}

	private Touch Toucher(string target)
	{
		Touch touch = new GameObject("touch " + target).AddComponent<Touch>();
		touch.target = target;
		return touch;
	}

	[Fact]
	public void ActivateWhileInShowsTargetOnlyWhileInside()
	{
		ActivateWhileIn trigger = new GameObject("porch").AddComponent<ActivateWhileIn>();
		trigger.target = new GameObject("porchlight");
		// Start is expected to hide the target, which was created active.
		Engine.Run(0.1f);
		Assert.False(trigger.target.active);
		Enter(trigger);
		Assert.True(trigger.target.active);
		Exit(trigger);
		Assert.False(trigger.target.active);
	}

	[Fact]
	public void BeenToBathroomPlaysEffectAndSound()
	{
		House();
		Enter(new GameObject("bathroom").AddComponent<BeenToBathroom>());
		Assert.Equal(1, Logged("AudioSource.PlayOneShot music/nocontrol"));
		Assert.Equal(1, Logged("Animation.Play urinateeffect"));
	}

	[Fact]
	public void CameraChangeEasesToSideMarkerWhileInside()
	{
		CameraChange change = new GameObject("sideview").AddComponent<CameraChange>();
		change.player = player;
		change.playercamera = new GameObject("camera").AddComponent<Camera>();
		change.topmarker = new GameObject("top").AddComponent<Camera>();
		change.topmarker.transform.position = new Vector3(0, 10, 0);
		change.sidemarker = new GameObject("side").AddComponent<Camera>();
		change.sidemarker.transform.position = new Vector3(10, 2, 0);
		change.sidemarker.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
		Engine.Run(0.1f);
		Enter(change);
		Engine.Run(5);
		Transform camera = change.playercamera.transform;
		Assert.True(input.horizontal);
		// After 5 s the camera should be within 0.3 of the side marker's x and near that marker's
		// rotation y of 0.7071.
		Assert.InRange(camera.position.x, 9.7f, 10);
		Assert.InRange(camera.rotation.y, 0.68f, 0.71f);
		Exit(change);
		Engine.Run(5);
		Assert.False(input.horizontal);
		Assert.InRange(camera.position.y, 9.7f, 10);
		Assert.InRange(camera.rotation.y, 0, 0.02f);
	}

	[Fact]
	public void CatAnimateSwapsFramesEveryRate()
	{
		CatAnimate cat = new GameObject("cat").AddComponent<CatAnimate>();
		cat.f1 = new GameObject("f1");
		cat.f2 = new GameObject("f2");
		Engine.Run(0.3f);
		Assert.True(!cat.f1.active && cat.f2.active);
		Engine.Run(0.2f);
		Assert.True(cat.f1.active && !cat.f2.active);
		Engine.Run(0.4f);
		Assert.True(!cat.f1.active && cat.f2.active);
	}

	[Fact]
	public void ColorCycleGoesTowardWhiteAndBack()
	{
		GameObject sign = Overlay("sign", 1);
		sign.AddComponent<ColorCycle>();
		// Values of r and b expected every 5 s, starting from black: halfway at 5 s, white at 10
		// s, halfway at 15 s, black at 20 s, each within 0.02.
		float[] expected = { 0.5f, 1, 0.5f, 0 };
		foreach (float r in expected)
		{
			Engine.Run(5);
			Assert.Equal(r, sign.renderer.material.color.r, 0.02f);
			Assert.Equal(r, sign.renderer.material.color.b, 0.02f);
		}
	}

	[Fact]
	public void FadeInFadesGivesControlAndSwapsTheBedroom()
	{
		motor.canControl = false;
		player.transform.position = new Vector3(3, 1, 4);
		FadeIn fade = FadeInScene();
		// At 1.5 s the overlay should be about halfway down from alpha 1; at 3.1 s it should be
		// fully clear with control given.
		Engine.Run(1.5f);
		Assert.InRange(Alpha(fade.gameObject), 0.45f, 0.55f);
		Assert.False(motor.canControl);
		Assert.True(fade.collisionalt.active);
		Engine.Run(1.6f);
		Assert.Equal(0, Alpha(fade.gameObject));
		Assert.True(motor.canControl);
		// The expected (3, 2, 4) keeps the y just set here, while x and z return to the first
		// position.
		player.transform.position = new Vector3(9, 2, 9);
		Engine.Run(7);
		Assert.True(fade.bedroomste1.active && !fade.bedroomste2.active);
		Assert.True(!fade.collisionalt.active && fade.collisionnorm.active && fade.collisionaltkitchen.active);
		Assert.Equal(new Vector3(3, 2, 4), player.transform.position);
	}

	[Fact]
	public void WindowShineFadesFadeInsWindowOverlay()
	{
		FadeIn fade = FadeInScene();
		WindowShine window = new GameObject("window").AddComponent<WindowShine>();
		window.screenfadecontrol = fade.gameObject;
		Engine.Run(0.1f);
		Enter(window);
		Engine.Run(3);
		Assert.InRange(Alpha(fade.windowlayer), 0.6f, 0.7f);
		Exit(window);
		Engine.Run(3);
		Assert.InRange(Alpha(fade.windowlayer), 0, 0.06f);
	}

	[Fact]
	public void FalseToiletScriptFlickersWithoutControl()
	{
		FalseToiletScript toilet = new GameObject("kitchentrigger").AddComponent<FalseToiletScript>();
		toilet.kitchen = new GameObject("kitchen");
		toilet.kitchenalt = new GameObject("kitchenalt");
		toilet.kitchengeom = new GameObject("kitchengeom");
		toilet.kitchengeom.active = false;
		toilet.kitchengeomalt = new GameObject("kitchengeomalt");
		toilet.player = player;
		// Entered before any frame has run Start; control is expected to stay off at 1.9 s and to
		// be back by 2.1 s.
		Enter(toilet);
		Engine.Run(1.9f);
		Assert.False(motor.canControl);
		Engine.Run(0.2f);
		Assert.True(toilet.kitchen.active && !toilet.kitchenalt.active);
		Assert.True(toilet.kitchengeom.active && !toilet.kitchengeomalt.active);
		Assert.True(motor.canControl);
	}

	[Fact]
	public void LightchangeSwingsBetweenFourAndSix()
	{
		Light light = new GameObject("lamp").AddComponent<Light>();
		light.gameObject.AddComponent<Lightchange>();
		float low = 10;
		float high = 0;
		// Sixty one-frame runs sample one full second, since Run(1/60) rounds to exactly one
		// frame; the lowest and highest intensities seen must be 4 and 6.
		for (int i = 0; i < 60; i++)
		{
			Engine.Run(1f / 60);
			low = Math.Min(low, light.intensity);
			high = Math.Max(high, light.intensity);
		}
		Assert.Equal(4, low, 0.01f);
		Assert.Equal(6, high, 0.01f);
	}

	[Fact]
	public void MakeVisibleFadesTargetInOnce()
	{
		MakeVisible trigger = new GameObject("hallway").AddComponent<MakeVisible>();
		trigger.target = Overlay("painting", 1);
		trigger.target.active = false;
		// Entered without running frames, so the target must already be shown at alpha 0 and the
		// trigger object deactivated.
		Enter(trigger);
		Assert.True(trigger.target.active);
		Assert.Equal(0, Alpha(trigger.target));
		Assert.False(trigger.gameObject.active);
		Engine.Run(0.25f);
		Assert.InRange(Alpha(trigger.target), 0.4f, 0.6f);
		Engine.Run(0.3f);
		Assert.Equal(1, Alpha(trigger.target));
	}

	[Fact]
	public void MoveDownDriftsThenLoadsLevelOne()
	{
		MoveDown title = new GameObject("title").AddComponent<MoveDown>();
		title.movespeed = 2;
		// Movespeed 2 gives z -2 after one second, while the level is still 0.
		Engine.Run(1);
		Assert.Equal(-2, title.transform.position.z, 0.01f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(4);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("title"));
	}

	[Fact]
	public void ShowerEnterRunsTheShowerAndEnablesTactiles()
	{
		(TactileManager tactiles, ShowerEnter shower) = House();
		Enter(shower);
		Assert.True(shower.shower.particleEmitter.emit);
		Assert.Equal(1, Logged("AudioSource.Play music/s1"));
		Assert.False(motor.canControl);
		// At 7 s the overlay alpha should be about 0.764, and the second Enter must not play the
		// music again.
		Engine.Run(7);
		Assert.Equal(0.764f, Alpha(shower.showeroverlay), 0.01f);
		Enter(shower);
		Assert.Equal(1, Logged("AudioSource.Play music/s1"));
		Engine.Run(3.1f);
		Assert.Equal(0, Alpha(shower.showeroverlay));
		Assert.False(shower.shower.particleEmitter.emit);
		// Control returns between 12.8 s and 13.1 s after the first Enter, together with the
		// tactiles being enabled.
		Engine.Run(2.7f);
		Assert.False(motor.canControl);
		Engine.Run(0.3f);
		Assert.True(motor.canControl);
		Assert.True(tactiles.myenabled);
	}

	[Fact]
	public void TouchShowsPicturesThenTheFloorEnds()
	{
		(TactileManager tactiles, ShowerEnter shower) = House();
		tactiles.enable();
		for (int i = 1; i <= 8; i++)
		{
			Enter(Toucher("thing" + i));
			Assert.Equal(i, tactiles.count);
			Assert.True(tactiles.altcam.active);
			Assert.Equal("thing" + i, tactiles.imagemat.mainTexture.name);
			Assert.False(motor.canControl);
			// 7.1 s is enough for each picture to close and for control to return.
			Engine.Run(7.1f);
			Assert.False(tactiles.altcam.active);
			Assert.True(motor.canControl);
		}
		// The floor touch ends the game only after eight distinct pictures.
		Assert.Equal(1, Logged("COUNT: 8"));
		Enter(Toucher("floor"));
		Assert.True(tactiles.altcam2.active);
		Assert.False(motor.canControl);
		Assert.Equal(1, Logged("AudioSource.PlayOneShot music/end"));
	}

	[Fact]
	public void WobbleCirclesItsStart()
	{
		Wobble wobble = new GameObject("moth").AddComponent<Wobble>();
		wobble.r = 2;
		wobble.transform.position = new Vector3(3, 1, 5);
		for (int i = 0; i < 4; i++)
		{
			Engine.Run(1);
			Vector3 p = wobble.transform.position;
			// Each second the object stays 2 from its start in x and z, with y unchanged; after 4
			// s x is 3 + 2 sin 4 ≈ 1.49.
			Assert.Equal(2, Math.Sqrt((p.x - 3) * (p.x - 3) + (p.z - 5) * (p.z - 5)), 0.001);
			Assert.Equal(1, p.y);
		}
		Assert.Equal(3 + 2 * Math.Sin(4), wobble.transform.position.x, 0.01);
	}

	[Fact]
	public void Wobble2BobsByR()
	{
		Wobble2 bob = new GameObject("balloon").AddComponent<Wobble2>();
		bob.r = 0.5f;
		bob.transform.position = new Vector3(0, 1, 0);
		// π/2 s rounds to 94 frames. y is expected at its start plus r here, and at its start
		// minus r after π more seconds.
		Engine.Run((float) Math.PI / 2);
		Assert.Equal(1.5f, bob.transform.position.y, 0.01f);
		Engine.Run((float) Math.PI);
		Assert.Equal(0.5f, bob.transform.position.y, 0.01f);
	}

	[Fact]
	public void TactileManagerIgnoresEarlyBusyRepeatedAndEarlyFloorTouches()
	{
		(TactileManager tactiles, ShowerEnter shower) = House();
		// Ignored in turn: a touch before enable, a second touch while a picture is open, a repeat
		// of cup, and the floor before eight pictures. Only a new thing raises count, from 1 to 2.
		Enter(Toucher("cup"));
		Assert.Equal(0, tactiles.count);
		tactiles.enable();
		Enter(Toucher("cup"));
		Enter(Toucher("coat"));
		Assert.Equal(1, tactiles.count);
		Engine.Run(7.1f);
		Enter(Toucher("cup"));
		Assert.False(tactiles.altcam.active);
		Enter(Toucher("floor"));
		Assert.False(tactiles.altcam2.active);
		Enter(Toucher("coat"));
		Assert.Equal(2, tactiles.count);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void UrinateEffectPlaysOnceWhicheverComesFirst(bool bathroomFirst)
	{
		(TactileManager tactiles, ShowerEnter shower) = House();
		BeenToBathroom bathroom = new GameObject("bathroom").AddComponent<BeenToBathroom>();
		// In either order the effect must play once, and the no-control sound is expected only
		// when the bathroom comes first.
		Enter(bathroomFirst ? bathroom : shower);
		Enter(bathroomFirst ? shower : bathroom);
		Assert.Equal(1, Logged("Animation.Play urinateeffect"));
		Assert.Equal(bathroomFirst ? 1 : 0, Logged("music/nocontrol"));
	}
}
