// The start: plays the engine's part for the game. It builds each scene as its scene file would,
// runs the frame loop of the engine stand-in in stubs/, and passes on the player's taps and keys
// and the truck's contacts, read as commands from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands; each accepted command other than wait and show is followed
/// by one 1/30 s frame, so scripts see the input in their next Start, Update or LateUpdate.
/// </summary>
public static class Program {
	public static void Main () {
		Open ("Splash");
		string line;
		// Reads until input ends or until a frame has set Frames.quit through Application.Quit.
		while (!Frames.quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	public static void Open (string scene) {
		// Frames.Switch calls build to make the scene's objects, so build must be set before
		// Frames.Open, which switches at once.
		Frames.build = Build;
		Frames.Open (scene);
	}

	public static void Command (string line) {
		// Repeated spaces yield no empty words; a blank line gives none and is ignored without
		// running a frame.
		var w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		try {
			switch (w [0]) {
			case "wait":
				// Frames.Run rounds seconds times 30 to whole frames: wait 0.1 runs 3 frames and
				// wait 0.01 runs none. The invariant culture keeps the decimal point the same
				// under any locale.
				Frames.Run (float.Parse (w [1], CultureInfo.InvariantCulture));
				break;
			case "call":
				// call MainMenu.OnPlayClicked splits into a type name and a method name; a third
				// word, if any, is the argument.
				Call (w [1].Split ('.'), w.Length > 2 ? w [2] : null);
				break;
			case "key":
				// Only names of KeyCode members parse. The key is seen by GetKeyDown and GetKeyUp
				// during the next frame only.
				Input.Press ((KeyCode)Enum.Parse (typeof (KeyCode), w [1]));
				break;
			case "enter":
			case "stay":
			case "exit":
				var truck = Truck ();
				var other = ColliderTagged (w [1]);
				// enter, stay and exit become OnTriggerEnter, OnTriggerStay and OnTriggerExit by
				// capitalising the first letter.
				var message = "OnTrigger" + char.ToUpper (w [0] [0]) + w [0].Substring (1);
				// Both sides get the message, each with the other's collider, so scripts on the
				// truck and on the tagged object both react.
				truck.SendMessage (message, other);
				other.gameObject.SendMessage (message, truck.GetComponent<Collider> ());
				break;
			case "park":
				// park with a tag puts every wheel on that collider, which GetGroundHit then
				// reports. park alone sets null, so no wheel touches ground.
				var ground = w.Length > 1 ? ColliderTagged (w [1]) : null;
				// The walk covers the truck and then its children, so it reaches the four wheel
				// objects.
				foreach (var wheel in Truck ().transform.GetComponentsInChildren<WheelCollider> ()) {
					wheel.ground = ground;
				}
				break;
			case "show":
				Show ();
				// Returns before the frame, so printing state never advances time.
				return;
			default:
				throw new ArgumentException ();
			}
		} catch (TargetInvocationException e) {
			// A method run by Call threw. Its own exception is logged, and unlike a malformed
			// command, the frame still runs.
			Debug.LogException (e.InnerException);
		} catch (Exception) {
			// Missing words, unparsable numbers, and a type or method that cannot be found all
			// land here; no frame runs.
			Console.WriteLine ("bad command: " + line);
			return;
		}
		// Each input is taken in the next frame.
		if (w [0] != "wait") {
			// wait has already run its own frames; the other commands that reach here get one
			// frame.
			Frames.Run (1 / 30f);
		}
		// Printed after each command once the game has quit, so the output ends with quit.
		if (Frames.quit) {
			Console.WriteLine ("quit");
		}
	}

	// As a button or dropdown calls it: a whole number, or the Button of the named object.
	static void Call (string[] target, string arg) {
		// Searches every object, active or not, and takes the first component whose type name
		// matches; if there is none, First throws.
		var c = Frames.objects.SelectMany (o => o.components).First (x => x.GetType ().Name == target [0]);
		// GetMethod without binding flags finds public methods only, and an overloaded name throws
		// AmbiguousMatchException; either failure is reported as a bad command.
		var m = c.GetType ().GetMethod (target [1]);
		// The type of the first parameter, or null for a method without parameters, which is then
		// invoked with no arguments.
		var p = m.GetParameters ().Select (x => x.ParameterType).FirstOrDefault ();
		// For example, call _EventManager.OnInputControlDropdownValueChanged 1 passes the int 1.
		// An enum parameter gets Enum.ToObject of the number, and a Button is found among active
		// objects by name.
		var args = p == null ? null : new[] { p == typeof (Button) ? GameObject.Find (arg).GetComponent<Button> ()
			: p.IsEnum ? Enum.ToObject (p, int.Parse (arg)) : (object)int.Parse (arg) };
		m.Invoke (c, args);
	}

	static GameObject Truck () {
		// The object tagged Player, which only GamePlay builds; in other scenes First throws and
		// the command is reported as bad.
		return Frames.objects.First (o => o.tag == "Player");
	}

	// The scene's collider with that tag, or a new one.
	static Collider ColliderTagged (string tag) {
		// A made object joins Frames.objects, so later commands in this scene find and reuse it;
		// the next scene switch clears it.
		var o = Frames.objects.FirstOrDefault (x => x.tag == tag && x.GetComponent<Collider> ()) ?? new GameObject (tag) { tag = tag };
		return o.GetComponent<Collider> () ?? o.AddComponent<Collider> ();
	}

	static void Show () {
		// Prefs print in key order, since PlayerPrefs keeps them sorted, followed by each active
		// object with the fields it has.
		Console.WriteLine ("scene " + Frames.scene + ", timeScale " + Time.timeScale);
		foreach (var p in PlayerPrefs.all) {
			Console.WriteLine ("pref " + p.Key + " = " + p.Value);
		}
		foreach (var o in Frames.objects.Where (o => o.activeSelf)) {
			var text = o.GetComponent<Text> ();
			var slider = o.GetComponent<Slider> ();
			var image = o.GetComponent<Image> ();
			var camera = o.GetComponent<EdyVehicleCamera> ();
			Console.WriteLine ("  " + o.name + (text ? " text " + text.text : "") + (slider ? " value " + slider.value : "")
				+ (image ? " fill " + image.fillAmount : "")
				+ (camera ? " camera " + camera.mode + " " + (camera.targetFixedPosition ? camera.targetFixedPosition.name : "none") : ""));
		}
	}

	static GameObject Make (string name, bool active = true, Transform parent = null) {
		var o = new GameObject (name);
		// An inactive object is not woken. Wake gives it Awake and OnEnable in the first frame
		// after it is activated.
		o.SetActive (active);
		if (parent) {
			// Setting parent also adds the child to the parent's list, which GetChild and
			// GetComponentsInChildren read.
			o.transform.parent = parent;
		}
		return o;
	}

	static T Add<T> (string name) where T : Component, new () {
		return Make (name).AddComponent<T> ();
	}

	// Each scene's objects, named as the scripts look them up and wired as the scripts need.
	static void Build (string scene) {
		// Printed for every name, even one such as GameOver that builds nothing; tests look for
		// this line to see that a load happened.
		Console.WriteLine ("scene " + scene);
		switch (scene) {
		case "Splash":
			Add<splashscene> ("Splash");
			break;
		case "MainMenu":
			var menu = Add<MainMenu> ("MainMenu");
			menu.exitDialog = Make ("ExitDialog", false);
			menu.removeAds = Make ("RemoveAdsButton");
			menu.GP = Add<GooglePlugin> ("GooglePlugin");
			break;
		case "VehicleSelection":
			var cars = Add<VehicleSelection> ("VehicleSelection");
			cars.accel = Add<Slider> ("AccelerationSlider");
			cars.handling = Add<Slider> ("HandlingSlider");
			cars.topSpeed = Add<Slider> ("TopSpeedSlider");
			cars.values = new VehicleSelection.Specs[5];
			var mainCamera = Make ("Main Camera").transform;
			for (int i = 0; i < 5; i++) {
				// Car i+1 gets accel 0.5 + i/10, handling 0.9 - i/10 and topSpeed 0.4 + i/8, so
				// Car1 has 0.5, 0.9, 0.4 and Car5 has 0.9, 0.5, 0.9.
				cars.values [i] = new VehicleSelection.Specs { accel = 0.5f + i / 10f, handling = 0.9f - i / 10f, topSpeed = 0.4f + i / 8f };
				// Made as inactive children of Main Camera in order, so GetChild(i) is Car i+1.
				Make ("Car" + (i + 1), false, mainCamera);
			}
			break;
		case "LevelSelection":
			var levels = Add<LevelSelection> ("LevelSelection");
			levels.loadingImage = Make ("LoadingImage", false);
			levels.loadingBar = Add<Image> ("LoadingBar").gameObject;
			levels.locked = Make ("LockedDialog", false);
			levels.ShowVideoButton = Make ("ShowVideoButton");
			var locks = Add<LockHandler> ("LockHandler");
			locks.Car_Locks = new GameObject[14];
			for (int i = 0; i < 14; i++) {
				// Level buttons named 1 to 14, which a call with a Button parameter finds by that
				// name; Lock n sits at index n-1.
				Add<Button> ((i + 1).ToString ());
				locks.Car_Locks [i] = Make ("Lock" + (i + 1));
			}
			var video = Add<RewardedVideoManager> ("RewardedVideoManager");
			// The video manager shares the level screen's button object and the lock handler.
			video.ShowVideoButton = levels.ShowVideoButton;
			video.LH = locks;
			break;
		case "GamePlay":
			BuildGamePlay ();
			break;
		}
	}

	static void BuildGamePlay () {
		// Objects are made in this order, which is also the order in which Awake, Start and Update
		// reach their scripts.
		Add<GamePlay> ("GamePlay");
		var timer = Add<TimerPerLevel> ("TimerPerLevel");
		timer.Light = Add<Light> ("Directional Light").gameObject;
		// Index 0 is the day skybox and index 1 the night one, by name.
		timer.Skybox = new[] { new Material { name = "DaySkybox" }, new Material { name = "NightSkybox" } };
		timer.TimerMinutesText = Add<Text> ("TimerText");
		Add<PauseScript> ("PauseScript").pausedialogue = Make ("PauseDialog", false);
		// Music plays from the start, so pausing has something to stop.
		Add<AudioSource> ("Background Music").Play ();
		var gui = Make ("GUI").transform;
		foreach (var name in new[] { "ControlsPanel", "TimerPanel", "PauseButton" }) {
			Make (name, true, gui);
		}
		// Tagged Player so Truck() finds it, given a Collider for the other side of trigger
		// messages, and made the parent of the four wheels that park sets.
		var truck = Make ("MonsterTruck");
		truck.tag = "Player";
		truck.AddComponent<Collider> ();
		truck.AddComponent<PlayerHealth> ().Slider = Make ("HealthBar");
		truck.AddComponent<rampstunt> ();
		truck.AddComponent<WheelHitCheck> ().tagForHit = "Parking";
		for (int i = 0; i < 4; i++) {
			var wheel = Make ("Wheel" + (i + 1), true, truck.transform);
			wheel.AddComponent<WheelCollider> ();
			wheel.AddComponent<TireRotation> ();
		}
		truck.AddComponent<VehicleController> ();
		truck.AddComponent<VehicleDataInitializer> ();
		var views = Enumerable.Range (1, 3).Select (i => Make ("CameraPosition" + i).transform).ToArray ();
		var camera = Make ("Vehicle Camera");
		camera.AddComponent<EdyVehicleCamera> ();
		// Sized for the three views but left with null entries until the presenter's Start on this
		// object passes the positions on.
		camera.AddComponent<_CameraSwitchController> ().m_CameraSwitchPositions = new Transform[views.Length];
		camera.AddComponent<CameraSwitchPosition_ViewPresenter> ()._cameraPositions = views;
		Add<Fading> ("Fading");
		Add<_GameManager> ("GameManager");
		// Panels sit at the indexes NavigateToUI is given: 0 is MainMenuPanel and 1 is
		// OptionsPanel. Both start inactive.
		Add<_UIController> ("UIController").UIMenus = new[] { Make ("MainMenuPanel", false), Make ("OptionsPanel", false) };
		var controls = Add<_VehicleControlUIController> ("VehicleControlUI");
		controls.m_Buttons = Make ("ControlButtons");
		controls.m_Steering = Make ("SteeringWheel");
		controls.cameraSwitchView = views.ToList ();
		// Added to the control UI object so that call _EventManager finds a component to invoke.
		controls.gameObject.AddComponent<_EventManager> ();
		var zone = Make ("FollowCarZone");
		// Tagged traffic and given a Collider, so enter, stay and exit traffic reach this object's
		// followcar rather than a made object.
		zone.tag = "traffic";
		zone.AddComponent<Collider> ();
		zone.AddComponent<followcar> ();
		Add<ObjectivesManager> ("Objectives");
	}
}
