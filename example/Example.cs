// The start: does the engine's part for the scripts in src/. It builds the objects a scene would
// hold, attaches the scripts, wires their public fields, and plays the triggers through the frame
// loop, printing the engine stand-in's log and, after each step, the state that step changed.
using System;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// The player's collider, set in Main before any trigger is entered; Enter and Exit pass it as
	/// the argument of the trigger message.
	/// </summary>
	private static Collider player;

	/// <summary>
	/// Inactive objects get no Start or Update from Engine.Run and are skipped by GameObject.Find,
	/// though SendMessage still reaches their scripts.
	/// </summary>
	private static GameObject Make(string name, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.active = active;
		return o;
	}

	private static GameObject Overlay(string name, float alpha)
	{
		GameObject o = Make(name);
		o.AddComponent<Renderer>().material.color = new Color(0, 0, 0, alpha);
		return o;
	}

	private static void Step(string step, string state)
	{
		Console.WriteLine("-- " + step + ": " + state);
	}

	/// <summary>
	/// Seconds become Math.Round(seconds * 60) frames, so 0.1 s is 6 frames; these frames let the
	/// coroutines and tweens started by the message advance.
	/// </summary>
	private static void Enter(GameObject trigger, float seconds)
	{
		trigger.SendMessage("OnTriggerEnter", player);
		Engine.Run(seconds);
	}

	private static void Exit(GameObject trigger, float seconds)
	{
		trigger.SendMessage("OnTriggerExit", player);
		Engine.Run(seconds);
	}

	public static void Main()
	{
		GameObject title = Make("title");
		// At this speed the MoveDown test sees z at -2 after one second.
		title.AddComponent<MoveDown>().movespeed = 2;
		Engine.Run(2);
		Step("title", "z " + title.transform.position.z);
		// Runs half-second batches until the title calls LoadLevel(1). That call empties the
		// scene, so the title object is gone and everything made below forms the next scene.
		while (Application.loadedLevel != 1)
		{
			Engine.Run(0.5f);
		}
		Step("title", "level " + Application.loadedLevel);

		GameObject p = Make("player");
		p.transform.position = new Vector3(3, 1, 4);
		CharacterMotor motor = p.AddComponent<CharacterMotor>();
		motor.canControl = false;
		FPSInputController input = p.AddComponent<FPSInputController>();
		player = p.AddComponent<Collider>();
		Make("MainCameraupper").AddComponent<AudioSource>();
		Make("urinateeffect").AddComponent<Animation>();
		TactileManager tactiles = Make("Tactiles").AddComponent<TactileManager>();
		// Both start hidden. The tests expect a counted touch to show altcam, and a floor touch
		// after all pictures to show altcam2.
		tactiles.altcam = Make("altcam", false);
		tactiles.altcam2 = Make("altcam2", false);
		tactiles.imagemat = new Material();
		ShowerEnter shower = Make("showertrigger").AddComponent<ShowerEnter>();
		shower.shower = Make("shower");
		shower.shower.AddComponent<ParticleEmitter>();
		shower.showeroverlay = Overlay("showeroverlay", 0);

		GameObject screen = Overlay("screenfade", 1);
		FadeIn fade = screen.AddComponent<FadeIn>();
		fade.p = p;
		fade.collisionalt = Make("collisionalt", false);
		fade.collisionnorm = Make("collisionnorm", false);
		fade.collisionaltkitchen = Make("collisionaltkitchen", false);
		fade.bedroomste1 = Make("bedroomste1", false);
		fade.bedroomste2 = Make("bedroomste2", false);
		fade.windowlayer = Overlay("windowlayer", 0);

		CatAnimate cat = Make("cat").AddComponent<CatAnimate>();
		cat.f1 = Make("catframe1");
		cat.f2 = Make("catframe2");
		GameObject lamp = Make("lamp");
		Light light = lamp.AddComponent<Light>();
		lamp.AddComponent<Lightchange>();
		GameObject sign = Overlay("sign", 1);
		sign.AddComponent<ColorCycle>();
		Wobble wobble = Make("moth").AddComponent<Wobble>();
		Wobble2 bob = Make("balloon").AddComponent<Wobble2>();

		// At 3.1 s the FadeIn test sees the overlay at alpha 0 and control handed back.
		Engine.Run(3.1f);
		Step("intro", "overlay alpha " + screen.renderer.material.color.a + ", canControl " + motor.canControl);
		// After this move the FadeIn test expects the bedroom objects to swap and the player to be
		// put back at x 3, z 4.
		p.transform.position = new Vector3(9, 1, 9);
		Engine.Run(6.5f);
		Step("bedroom", "ste1 " + fade.bedroomste1.active + ", ste2 " + fade.bedroomste2.active + ", collisionalt " + fade.collisionalt.active + ", collisionnorm " + fade.collisionnorm.active + ", collisionaltkitchen " + fade.collisionaltkitchen.active + ", player x " + p.transform.position.x + " z " + p.transform.position.z);

		GameObject window = Make("window");
		window.AddComponent<WindowShine>().screenfadecontrol = screen;
		Enter(window, 5);
		Step("window in", "window alpha " + fade.windowlayer.renderer.material.color.a);
		Exit(window, 5);
		Step("window out", "window alpha " + fade.windowlayer.renderer.material.color.a);

		CameraChange side = Make("sideview").AddComponent<CameraChange>();
		side.playercamera = Make("playercamera").AddComponent<Camera>();
		side.topmarker = Make("topmarker").AddComponent<Camera>();
		side.topmarker.transform.position = new Vector3(0, 10, 0);
		side.sidemarker = Make("sidemarker").AddComponent<Camera>();
		side.sidemarker.transform.position = new Vector3(10, 2, 0);
		// (0, 0.7071, 0, 0.7071) is a 90 degree turn about y, since w = cos 45°.
		side.sidemarker.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
		side.player = p;
		side.playercamera.transform.position = side.topmarker.transform.position;
		// One batch of frames runs the new script's Start before the trigger message arrives;
		// SendMessage itself never runs Start.
		Engine.Run(0.1f);
		Enter(side.gameObject, 5);
		Vector3 c = side.playercamera.transform.position;
		Step("side view in", "horizontal " + input.horizontal + ", camera " + c.x + " " + c.y + " rotation y " + side.playercamera.transform.rotation.y);
		Exit(side.gameObject, 5);
		c = side.playercamera.transform.position;
		Step("side view out", "horizontal " + input.horizontal + ", camera " + c.x + " " + c.y + " rotation y " + side.playercamera.transform.rotation.y);

		ActivateWhileIn porch = Make("porch").AddComponent<ActivateWhileIn>();
		porch.target = Make("porchlight");
		// The porch test expects Start to hide the porchlight here, so the in and out steps show
		// it appearing and then disappearing.
		Engine.Run(0.1f);
		Enter(porch.gameObject, 0.1f);
		Step("porch in", "porchlight " + porch.target.active);
		Exit(porch.gameObject, 0.1f);
		Step("porch out", "porchlight " + porch.target.active);

		MakeVisible reveal = Make("hallwaytrigger").AddComponent<MakeVisible>();
		reveal.target = Overlay("painting", 1);
		// Entering is expected to show the painting at alpha 0, deactivate the trigger object
		// itself, and fade the painting to 1 within about 0.55 s.
		reveal.target.active = false;
		Enter(reveal.gameObject, 0.6f);
		Step("painting", "active " + reveal.target.active + ", alpha " + reveal.target.renderer.material.color.a + ", trigger " + reveal.gameObject.active);

		GameObject bathroom = Make("bathroom");
		bathroom.AddComponent<BeenToBathroom>();
		Enter(bathroom, 0.1f);
		Step("bathroom", "canControl " + motor.canControl);

		GameObject early = Make("earlytouch");
		early.AddComponent<Touch>().target = "mirror";
		// Touches before the shower has finished are expected to be ignored, so count stays 0 here
		// and the mirror still counts later.
		Enter(early, 0.1f);
		Step("touch before the shower", "count " + tactiles.count + ", picture " + tactiles.altcam.active);

		// The 5.5 s here plus the 7.6 s below make 13.1 s, the first point at which the shower
		// test sees control back and the tactiles enabled; at 12.8 s it does not.
		Enter(shower.gameObject, 5.5f);
		Step("shower", "emit " + shower.shower.particleEmitter.emit + ", overlay alpha " + shower.showeroverlay.renderer.material.color.a + ", canControl " + motor.canControl);
		Engine.Run(7.6f);
		Step("shower done", "emit " + shower.shower.particleEmitter.emit + ", overlay alpha " + shower.showeroverlay.renderer.material.color.a + ", canControl " + motor.canControl + ", tactiles enabled " + tactiles.myenabled);
		Exit(shower.gameObject, 0.1f);

		FalseToiletScript toilet = Make("kitchentrigger").AddComponent<FalseToiletScript>();
		toilet.kitchen = Make("kitchen", false);
		toilet.kitchenalt = Make("kitchenalt");
		toilet.kitchengeom = Make("kitchengeom", false);
		toilet.kitchengeomalt = Make("kitchengeomalt");
		toilet.player = p;
		// With 1 s here and 1.1 s below: the kitchen test still finds no control at 1.9 s, and
		// finds the kitchen swapped and control back at 2.1 s.
		Enter(toilet.gameObject, 1);
		Step("kitchen flicker", "canControl " + motor.canControl);
		Engine.Run(1.1f);
		Step("kitchen", "kitchen " + toilet.kitchen.active + ", kitchengeom " + toilet.kitchengeom.active + ", canControl " + motor.canControl);

		// These are eight distinct names. The second mirror is a repeat and is expected to show no
		// picture, so count should end at 8, the number the floor touch needs.
		string[] names = { "mirror", "photo", "clock", "mirror", "letter", "cup", "coat", "piano", "vase" };
		foreach (string name in names)
		{
			GameObject touch = Make("touch " + name);
			touch.AddComponent<Touch>().target = name;
			Enter(touch, 0.1f);
			Step("touch " + name, "count " + tactiles.count + ", picture " + tactiles.altcam.active + " (" + tactiles.imagemat.mainTexture.name + "), canControl " + motor.canControl);
			// With Enter's 0.1 s this makes 7.1 s, after which the touch test expects the picture
			// hidden and control back.
			Engine.Run(7);
		}
		Step("pictures done", "picture " + tactiles.altcam.active + ", canControl " + motor.canControl);
		GameObject floor = Make("touch floor");
		floor.AddComponent<Touch>().target = "floor";
		Enter(floor, 0.1f);
		Step("floor", "ending " + tactiles.altcam2.active + ", canControl " + motor.canControl);

		// Engine.Run has updated these five objects on every frame since they were made, so this
		// prints wherever they have got to.
		Step("beside", "cat frames " + cat.f1.active + " " + cat.f2.active + ", lamp " + light.intensity + ", sign " + sign.renderer.material.color.r + ", moth " + wobble.transform.position.x + " " + wobble.transform.position.z + ", balloon y " + bob.transform.position.y);
	}
}
