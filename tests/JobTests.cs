/*
 * Plays the game's scenes through Program.Command and checks what the scripts leave behind: the
 * current scene, the prefs, which named objects are active, and the calls ServiceLog notes. Each
 * test begins with Open, which clears prefs and service calls and builds a scene. It then advances
 * frames with wait and reads state directly or from the captured console output, where a scene
 * line marks a load. The engine's objects are static, so tests run one at a time, and statics such
 * as MainMenu.firstTime and GarageConstants are set wherever a test needs them.
 */
using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The jobs of ../shared/jobs.md, played through the start's scenes and commands.
public class JobTests {
	/// <summary>
	/// The two interstitial calls as ServiceLog records them from MoPubAds.showAd.
	/// </summary>
	const string StartAd = "showAd " + MoPubAds._interstitialOnStartId, EndAd = "showAd " + MoPubAds._interstitialOnGpEndId;

	// A new run at the scene, with no prefs and no service calls yet.
	static void Open (string scene) {
		// Cleared before Program.Open, whose Wake runs Awake and OnEnable at once, so those see an
		// empty store.
		PlayerPrefs.DeleteAll ();
		ServiceLog.calls.Clear ();
		Program.Open (scene);
	}

	static void OpenLevel (int levelID = 1) {
		Open ("GamePlay");
		// Set after Open, so Awake and OnEnable have already run, but Start in the first frame
		// reads this level.
		PlayerPrefs.SetInt ("LevelID", levelID);
	}

	// Runs the start's commands and returns what it printed.
	static string Do (params string[] commands) {
		var output = new StringWriter ();
		// Output stays redirected after Do returns. Each call starts a new writer, so it returns
		// only the lines of its own commands, including scene lines from Build.
		Console.SetOut (output);
		foreach (var c in commands) {
			Program.Command (c);
		}
		return output.ToString ();
	}

	static bool Active (string name) {
		// Find skips inactive objects, so this is false both for an inactive object and for an
		// absent one.
		return GameObject.Find (name) != null;
	}

	static T Get<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	[Fact]
	public void SplashLoadsMainMenuAfterTwoSeconds () {
		Open ("Splash");
		// 1.9 s is 57 frames, still short of the load. The next 0.1 s brings the total to 60
		// frames, or 2 s, and the switch prints its scene line.
		Do ("wait 1.9");
		Assert.Equal ("Splash", Frames.scene);
		Assert.Contains ("scene MainMenu", Do ("wait 0.1"));
	}

	[Fact]
	public void MainMenuSetsUpAdsUnlocksLevelOneAndAsksSignInOnceARun () {
		// firstTime is static and outlives Open, so the test sets it to get a first visit.
		MainMenu.firstTime = true;
		Open ("MainMenu");
		Do ("wait 0.1");
		Assert.Equal (new[] { "initBanner " + MoPubAds._bannerAdUnitId + " TopLeft", "loadAd " + MoPubAds._interstitialOnStartId,
			"loadAd " + MoPubAds._interstitialOnGpEndId, "showBanner", "LogScreen MainMenu", "SignIn" }, ServiceLog.calls);
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));

		PlayerPrefs.SetInt ("UnlockedLevel", 5);
		// Play and back rebuild MainMenu; the raised unlock of 5 is expected to be kept and
		// sign-in not to be asked again.
		Do ("call MainMenu.OnPlayClicked", "call VehicleSelection.OnBack", "wait 0.1");
		Assert.Equal ("MainMenu", Frames.scene);
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Single (ServiceLog.calls, "SignIn");
	}

	[Fact]
	public void PlayOpensVehicleSelection () {
		Open ("MainMenu");
		Do ("call MainMenu.OnPlayClicked");
		Assert.Equal ("VehicleSelection", Frames.scene);
	}

	[Fact]
	public void EscapeShowsTheExitDialogWithAnInterstitial () {
		Open ("MainMenu");
		// The key is pressed in the command's single frame; the dialog is expected to open
		// together with the start interstitial.
		Do ("key Escape");
		Assert.True (Active ("ExitDialog"));
		Assert.Contains (StartAd, ServiceLog.calls);
		Do ("call MainMenu.OnNo");
		Assert.False (Active ("ExitDialog"));
		// OnYes is expected to quit, so Command ends the output with its quit line.
		Assert.EndsWith ("quit\n", Do ("call MainMenu.OnYes"));
	}

	[Fact]
	public void MoreAppsOpensTheStorePage () {
		Open ("MainMenu");
		Assert.StartsWith ("open ", Do ("call MainMenu.OnMoreApps"));
	}

	[Fact]
	public void RemoveAdsPurchaseHidesTheButtonAndLaterInterstitials () {
		Open ("MainMenu");
		// The frames let the scripts start before the purchase event is raised directly; an
		// unknown product is expected to change nothing.
		Do ("wait 0.1");
		IAPPlugin.onPurchaseSuccessfullEvent ("dsts.other");
		Assert.True (Active ("RemoveAdsButton"));
		Assert.DoesNotContain ("destroyBanner", ServiceLog.calls);

		IAPPlugin.onPurchaseSuccessfullEvent ("dsts.removeads");
		Assert.False (Active ("RemoveAdsButton"));
		Assert.Equal (1, PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs));
		Assert.Contains ("destroyBanner", ServiceLog.calls);

		// The new MainMenu is expected to read the remove-ads pref: the button stays hidden, and
		// Escape opens the dialog without the start interstitial.
		Do ("call MainMenu.OnPlayClicked", "call VehicleSelection.OnBack", "wait 0.1", "key Escape");
		Assert.False (Active ("RemoveAdsButton"));
		Assert.True (Active ("ExitDialog"));
		Assert.DoesNotContain (StartAd, ServiceLog.calls);
	}

	[Fact]
	public void VehicleSelectionShowsOneCarAtATimeWithinFive () {
		Open ("VehicleSelection");
		// Time.timeScale is zeroed before the scene starts, and the scene is expected to set it
		// back to 1.
		Time.timeScale = 0;
		Do ("wait 0.1");
		var cars = Get<VehicleSelection> ("VehicleSelection");
		var camera = GameObject.Find ("Main Camera").transform;
		// For car n, pref MonsterTruck is n, only the n-th camera child is active, and the
		// handling slider shows the n-th spec.
		Action<int> shows = car => {
			Assert.Equal (car, PlayerPrefs.GetInt ("MonsterTruck"));
			Assert.Equal (new[] { car }, Enumerable.Range (1, 5).Where (i => camera.GetChild (i - 1).gameObject.activeSelf));
			Assert.Equal (cars.values [car - 1].handling, Get<Slider> ("HandlingSlider").value);
		};
		shows (1);
		Assert.Equal (1f, Time.timeScale);
		Assert.NotEqual (0f, camera.GetChild (0).eulerAngles.y);

		// Five steps from car 1 are expected to stop at car 5 rather than wrap; five steps back
		// from 5 stop at 1.
		Do (Enumerable.Repeat ("call VehicleSelection.OnNext", 5).ToArray ());
		shows (5);
		Do (Enumerable.Repeat ("call VehicleSelection.OnPrev", 5).ToArray ());
		shows (1);
		Do ("call VehicleSelection.OnBack");
		Assert.Equal ("MainMenu", Frames.scene);

		Open ("VehicleSelection");
		Do ("call VehicleSelection.OnSelect");
		Assert.Contains (StartAd, ServiceLog.calls);
		Assert.Equal ("LevelSelection", Frames.scene);
	}

	[Fact]
	public void LevelSelectionLoadsAnUnlockedLevelAndRefusesALockedOne () {
		Open ("LevelSelection");
		// Set before the first frame, so Start reads 2. LevelID is expected to default to 1.
		PlayerPrefs.SetInt ("UnlockedLevel", 2);
		Do ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelID"));

		// Call passes 3 as the int argument. Level 3 is above the unlock, so the lock dialog is
		// expected to show and no loading to start.
		Do ("call LevelSelection.SelectLevel 3", "call LevelSelection.OnSelect");
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelID"));
		Assert.True (Active ("LockedDialog"));
		Assert.False (Active ("LoadingImage"));
		Do ("call LevelSelection.okBtnClicked");
		Assert.False (Active ("LockedDialog"));

		Do ("call LevelSelection.SelectLevel 2", "call LevelSelection.OnSelect");
		Assert.True (Active ("LoadingImage"));
		// The command's one frame steps the load from 0 to 0.3. wait 0.2 gives three more steps,
		// to 0.6, to 0.9 and then to done, with the switch at the end of that frame.
		Assert.Equal (0.3f, Get<Image> ("LoadingBar").fillAmount);
		Assert.Contains ("scene GamePlay", Do ("wait 0.2"));

		Open ("LevelSelection");
		Do ("call LevelSelection.OnBack");
		Assert.Equal ("VehicleSelection", Frames.scene);
	}

	[Fact]
	public void LocksCoverTheLevelsAboveUnlockedLevel () {
		Open ("LevelSelection");
		PlayerPrefs.SetInt ("UnlockedLevel", 3);
		Do ("wait 0.1");
		// With 3 levels unlocked, lock 3 is expected to be hidden and lock 4 shown.
		Assert.False (Active ("Lock3"));
		Assert.True (Active ("Lock4"));
	}

	[Fact]
	public void AWatchedVideoUnlocksALevel () {
		Open ("LevelSelection");
		// The first ShowVideo is expected to request a video, which answers available at once. The
		// second shows it, reports completion, and unlocks level 2.
		Do ("wait 0.1", "call RewardedVideoManager.ShowVideo");
		Assert.Contains ("requestRewardVideo " + MoPubAds._HeyZappVideoRewardId, ServiceLog.calls);
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		Do ("call RewardedVideoManager.ShowVideo");
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void VideoButtonStopsAtThirteenUnlockedLevels () {
		Open ("LevelSelection");
		PlayerPrefs.SetInt ("UnlockedLevel", 13);
		Do ("wait 0.1");
		Assert.True (Active ("ShowVideoButton"));
		// At 13 unlocked levels, a watched video is expected to hide the button.
		Do ("call RewardedVideoManager.ShowVideo");
		Assert.False (Active ("ShowVideoButton"));

		// The video manager alone, when a video is available.
		Open ("GameOver");
		var videos = new GameObject ("Videos").AddComponent<RewardedVideoManager> ();
		videos.ShowVideoButton = new GameObject ("VideoButton");
		// With 14 levels unlocked, the button is hidden at start; LoadVideo at 13 is expected to
		// show it again.
		PlayerPrefs.SetInt ("UnlockedLevel", 14);
		Do ("wait 0.1");
		Assert.False (Active ("VideoButton"));
		PlayerPrefs.SetInt ("UnlockedLevel", 13);
		videos.LoadVideo ();
		Assert.True (Active ("VideoButton"));
	}

	[Fact]
	public void TheLevelClockRunsOutUnlessPaused () {
		OpenLevel (3);
		// Level 3 after 45 frames is expected to read 00:28, by day and at full light.
		Do ("wait 1.5");
		Assert.Equal ("00:28", Get<Text> ("TimerText").text);
		Assert.Equal ("DaySkybox", RenderSettings.skybox.name);
		Assert.Equal (1f, Get<Light> ("Directional Light").intensity);
		// With timeScale 0 after pausing, deltaTime is 0, so 150 frames leave the clock unchanged.
		Do ("call PauseScript.pauseclicked", "wait 5");
		Assert.Equal ("00:28", Get<Text> ("TimerText").text);

		// 28.5 s more, which is 855 frames, is expected to run the clock out: GameOver, TimesUp,
		// and the timer flag off.
		Do ("call PauseScript.Resume", "wait 28.5");
		Assert.Equal ("GameOver", Frames.scene);
		Assert.Equal ("TimesUp", PlayerPrefs.GetString ("GameOver"));
		Assert.False (GamePlay.timer);
	}

	[Fact]
	public void NightLevelsUseTheSecondSkyboxAndHalfLight () {
		OpenLevel (7);
		// Level 7 is expected to start at 01:59 with the night skybox and half light.
		Do ("wait 0.1");
		Assert.Equal ("01:59", Get<Text> ("TimerText").text);
		Assert.Equal ("NightSkybox", RenderSettings.skybox.name);
		Assert.Equal (0.5f, Get<Light> ("Directional Light").intensity);
	}

	[Fact]
	public void PauseStopsTheGameAndItsMenuRestartsOrLeaves () {
		OpenLevel ();
		// Pausing is expected to stop the music, show the dialog and set timeScale to 0; Resume
		// undoes all three.
		Do ("call PauseScript.pauseclicked");
		var music = Get<AudioSource> ("Background Music");
		Assert.False (music.isPlaying);
		Assert.True (Active ("PauseDialog"));
		Assert.Equal (0f, Time.timeScale);
		Do ("call PauseScript.Resume");
		Assert.True (music.isPlaying);
		Assert.False (Active ("PauseDialog"));
		Assert.Equal (1f, Time.timeScale);

		// Restart rebuilds GamePlay, so the music source is fetched again from the new scene.
		Assert.Contains ("scene GamePlay", Do ("call PauseScript.pauseclicked", "call PauseScript.Restart"));
		Assert.Contains (EndAd, ServiceLog.calls);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Get<AudioSource> ("Background Music").isPlaying);

		ServiceLog.calls.Clear ();
		// From the pause menu, the end interstitial is expected first and the banner next.
		Do ("call PauseScript.pauseclicked", "call PauseScript.Maimmenu");
		Assert.Equal (new[] { EndAd, "showBanner" }, ServiceLog.calls.Take (2));
		Assert.Equal ("MainMenu", Frames.scene);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuShowsNoInterstitialOnceAdsAreRemoved () {
		OpenLevel ();
		PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
		// With the remove-ads pref set, neither Restart nor the return to the main menu is
		// expected to show the end interstitial.
		Do ("call PauseScript.Restart", "call PauseScript.Maimmenu");
		Assert.Equal ("MainMenu", Frames.scene);
		Assert.DoesNotContain (EndAd, ServiceLog.calls);
	}

	[Fact]
	public void ACrashFailsTheLevel () {
		OpenLevel ();
		// enter Wall makes a Wall-tagged collider and sends OnTriggerEnter both ways. The crash is
		// expected to cost 0.1 of the bar, hide the panels and fail the level.
		Do ("enter Wall");
		Assert.Equal (0.9f, GameObject.Find ("HealthBar").transform.localScale.x, 5);
		Assert.False (Active ("ControlsPanel") || Active ("TimerPanel") || Active ("PauseButton"));
		Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
		// wait 1 is 30 frames, within which the GameOver scene is expected to load.
		Assert.Contains ("scene GameOver", Do ("wait 1"));
	}

	[Fact]
	public void GameplayTagsAreNoCrashAndHealthStopsAtZero () {
		OpenLevel ();
		var tags = new[] { "Surface", "PickPoint", "CheckPoint", "rampenter", "rampexit", "traffic", "Parking", "GameComplete" };
		// Tags without an object in the scene get a made one, while traffic reuses FollowCarZone;
		// none of them is expected to hurt the truck or fail the level.
		Do (tags.Select (t => "enter " + t).ToArray ());
		var bar = GameObject.Find ("HealthBar").transform;
		Assert.Equal (1f, bar.localScale.x);
		Assert.True (Active ("ControlsPanel"));
		Assert.NotEqual ("LevelFail", PlayerPrefs.GetString ("GameOver"));

		bar.localScale = new Vector3 (0.05f, 1, 1);
		// 0.05 less the 0.1 of a crash would be -0.05, but the bar is expected to stop at 0.
		Do ("enter Wall");
		Assert.Equal (0f, bar.localScale.x);
	}

	[Fact]
	public void TheRampSlowsTimeAndTheFinishCompletesTheLevel () {
		OpenLevel ();
		// The ramp is expected to slow time to 0.3 and to restore 1 on exit.
		Do ("enter rampenter");
		Assert.Equal (0.3f, Time.timeScale);
		Do ("enter rampexit");
		Assert.Equal (1f, Time.timeScale);
		Do ("enter GameComplete");
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.Contains ("scene GameOver", Do ("wait 1"));
	}

	[Fact]
	public void ParkingInTheSpotCompletesTheLevel () {
		OpenLevel ();
		// park plus 1.9 s is 58 frames, about 1.93 s, and the level is not yet complete. Six more
		// frames, about 2.13 s, complete it while still in GamePlay, and GameOver follows.
		Do ("park Parking", "wait 1.9");
		Assert.Equal ("", PlayerPrefs.GetString ("GameOver"));
		Do ("wait 0.2");
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("GamePlay", Frames.scene);
		Assert.Contains ("scene GameOver", Do ("wait 2"));
	}

	[Fact]
	public void LeavingTheSpotResetsTheParkingCountdown () {
		OpenLevel ();
		Do ("park Parking", "wait 1");
		// 31 frames, about 1.03 s, in, the timer is expected to be under 1.1. Lifting the wheels
		// is expected to reset it to 2 and complete nothing.
		Assert.True (Get<WheelHitCheck> ("MonsterTruck").timer < 1.1f);
		Do ("park", "wait 1.5");
		Assert.Equal (2f, Get<WheelHitCheck> ("MonsterTruck").timer);
		Assert.Equal ("", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void LeavingTheFollowZoneFailsTheLevel () {
		OpenLevel ();
		// Leaving the zone without first staying in it is expected to do nothing; stay followed by
		// exit fails the level.
		Do ("exit traffic");
		Assert.Equal ("", PlayerPrefs.GetString ("GameOver"));
		Do ("stay traffic", "exit traffic");
		Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
		Assert.False (Active ("ControlsPanel") || Active ("TimerPanel") || Active ("PauseButton"));
		Assert.Contains ("scene GameOver", Do ("wait 1"));
	}

	[Fact]
	public void CameraSwitchCyclesTheFixedViewsThenSmoothFollow () {
		OpenLevel ();
		Do ("wait 0.1");
		var camera = Get<EdyVehicleCamera> ("Vehicle Camera");
		// After one frame, the presenter's Start has passed CameraPosition1 to the controller's
		// first slot.
		Assert.Equal (GameObject.Find ("CameraPosition1").transform, Get<_CameraSwitchController> ("Vehicle Camera").m_CameraSwitchPositions [0]);
		var views = Enumerable.Range (0, 5).Select (i => {
			// Each switch and its 4 frames are expected to leave the fade nearly dark. Five
			// switches cycle through the three fixed views, then smooth follow, then the first
			// view again.
			Do ("call _CameraSwitchController.SwitchCameraView", "wait 0.1");
			Assert.InRange (Fading.Instance.alpha, 0.9f, 0.99f);
			return camera.mode + " " + (camera.mode == EdyVehicleCamera.Mode.Fixed ? camera.targetFixedPosition.name : "");
		}).ToArray ();
		Assert.Equal (new[] { "Fixed CameraPosition1", "Fixed CameraPosition2", "Fixed CameraPosition3", "SmoothFollow ", "Fixed CameraPosition1" }, views);
	}

	[Fact]
	public void WithNoCameraPositionsTheCameraStaysFixedAndFadesBackIn () {
		// An empty scene with objects made by hand; they wake in the first frame of the wait.
		Open ("GameOver");
		new GameObject ("Fading").AddComponent<Fading> ();
		var camera = new GameObject ("Camera");
		var view = camera.AddComponent<EdyVehicleCamera> ();
		camera.AddComponent<_CameraSwitchController> ().m_CameraSwitchPositions = new Transform[0];
		camera.AddComponent<CameraSwitchPosition_ViewPresenter> ()._cameraPositions = new Transform[0];
		// At fadeSpeed 1, alpha moves 1/30 per frame, so 60 frames cover a full fade. With no
		// positions, the camera is expected to stay Fixed and the screen to end clear.
		Do ("wait 0.1", "call _CameraSwitchController.SwitchCameraView", "wait 2");
		Assert.Equal (EdyVehicleCamera.Mode.Fixed, view.mode);
		Assert.Equal (0f, Fading.Instance.alpha);
	}

	[Fact]
	public void GarageStatsReachTheVehicleController () {
		// Static garage values set before the level are expected to reach the controller's four
		// getters, read by getter method name; an unknown name reads 0.
		GarageConstants.currentAcceleration = 1;
		GarageConstants.currentMaxSpeed = 2;
		GarageConstants.currentHandling = 3;
		GarageConstants.currentBraking = 4;
		OpenLevel ();
		var stats = Get<VehicleDataInitializer> ("MonsterTruck");
		var read = new[] { "get_acceleration", "get_maxSpeed", "get_handling", "get_braking" }.Select (stats.GetVehicleControllerProperty);
		Assert.Equal (new[] { 1f, 2f, 3f, 4f }, read);
		Assert.Equal (0f, stats.GetVehicleControllerProperty ("NoSuchMethod"));
	}

	[Fact]
	public void NavigatingShowsOneInGameMenu () {
		OpenLevel ();
		Assert.True (Active ("MainMenuPanel"));
		// Call converts the 1 for the method's parameter. Index 1 is OptionsPanel, and navigating
		// to it twice keeps it shown.
		Do ("call _UIController.NavigateToUI 1");
		Assert.True (Active ("OptionsPanel"));
		Assert.False (Active ("MainMenuPanel"));
		Do ("call _UIController.NavigateToUI 1");
		Assert.True (Active ("OptionsPanel"));
	}

	[Fact]
	public void TheControlTypeChoosesTheOnScreenControls () {
		OpenLevel ();
		// Dropdown indexes follow eInputControlType: 1 shows the steering wheel, 2 (accelerometer)
		// shows neither, and 0 shows the buttons.
		Func<string> shown = () => (Active ("ControlButtons") ? "buttons" : "") + (Active ("SteeringWheel") ? "wheel" : "");
		Assert.Equal ("buttons", shown ());
		Do ("call _EventManager.OnInputControlDropdownValueChanged 1");
		Assert.Equal ("wheel", shown ());
		Do ("call _EventManager.OnInputControlDropdownValueChanged 2");
		Assert.Equal ("", shown ());
		Do ("call _EventManager.OnInputControlDropdownValueChanged 0");
		Assert.Equal ("buttons", shown ());

		var controls = Get<_VehicleControlUIController> ("VehicleControlUI");
		// The C key and two calls count three switches; a fourth is expected to wrap the count to
		// 0.
		Do ("key C", "call _VehicleControlUIController.CameraSwitch", "call _VehicleControlUIController.CameraSwitch");
		Assert.Equal (3, controls.switchs);
		Do ("call _VehicleControlUIController.CameraSwitch");
		Assert.Equal (0, controls.switchs);
	}

	[Fact]
	public void WheelsSpinSteadily () {
		OpenLevel ();
		Do ("wait 0.1");
		// Three frames are expected to turn each wheel by 3 degrees about x.
		Assert.Equal (3f, GameObject.Find ("Wheel1").transform.eulerAngles.x);
	}

	[Fact]
	public void ObjectiveInitSetsTheTitle () {
		OpenLevel ();
		// Init is expected to set the title text.
		Do ("call ObjectivesManager.Init");
		Assert.Equal ("Title", Get<ObjectivesManager> ("Objectives").title);
	}
}
