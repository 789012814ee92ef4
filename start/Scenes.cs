// The game's two scenes, built in code as the scripts expect them: scene 0 "Menu" and scene 1 "Game".
// Clips and textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// Passed to LoadXML as thisGameName, and Program hands it to WebServer.Start when no address
	/// is given.
	/// </summary>
	public const string GameName = "Cargo Truck";
	/// <summary>The web server's address, ending in a slash; the more-games list and registration point at it.</summary>
	public static string server;
	/// <summary>The pedals of the running scene: what pressing and letting go of each does.</summary>
	public static readonly Dictionary<string, (UnityAction press, UnityAction release)> pedals = new Dictionary<string, (UnityAction, UnityAction)>();

	/// <summary>
	/// Runs while Engine is building, when it wakes no script, so every Awake and OnEnable here
	/// waits until the whole scene exists and may rely on fields set later in this method.
	/// </summary>
	public static void Menu()
	{
		MainCamera();
		var controller = Go("MenuBtnCtrl").AddComponent<MenuBtnCtrl>();
		var native = Go("GoogleNative").AddComponent<GoogleNative>();
		native.MY_BANNERS_AD_UNIT_ID = "banner-unit";
		native.MY_INTERSTISIALS_AD_UNIT_ID = "interstitial-unit";
		native.registerUrl = server + "register.php";
		controller.googleNative = native;
		// Each Slider adds a GEAnim that starts not moved in, so Program counts the button as off
		// screen until a script slides it in; Exit opens the rate dialog.
		controller.playButton = Slider(Button("Play", null, controller.PlayBtnClicked).gameObject);
		controller.exitButton = Slider(Button("Exit", null, native.RateDialogPopUp).gameObject);
		controller.moreGamesButton = MoreGames(controller.MoreCloseClicked);
		// Starts inactive, so the Loading script on its child label is woken only when the window
		// is activated.
		var loading = Go("LoadingWindow", null, false);
		controller.loadwin = Slider(loading);
		Label("LoadingText", loading.transform, "").gameObject.AddComponent<Loading>();
		Go("BgMusic").AddComponent<BgMusic>().bgClip = Clip("menu music");
		Go("ShowcaseTruck").AddComponent<rotateplayercar>();
	}

	public static void Game()
	{
		// Engine calls scripts in creation order, so GManager, made first, runs its Start and
		// Update each frame before the objects made after it.
		var gm = Go("GManager").AddComponent<GManager>();
		var camera = MainCamera();
		var cameras = camera.AddComponent<CarCameras>();
		gm.carCamera = camera.AddComponent<CarCamerasController>();
		gm.karanlik = Go("Dark", null, false);

		gm.levelWindow = Go("LevelWindow", null, false);
		Slider(gm.levelWindow);
		for (int n = 1; n <= 8; n++)
		{
			// A copy per pass: the lambdas would otherwise all share n and call LevelClicked(9)
			// once the loop ends; the buttons are named 1 to 8, so 'click 3' picks level 3.
			int level = n;
			var button = Button(n.ToString(), gm.levelWindow.transform, () => gm.LevelClicked(level));
			button.gameObject.AddComponent<LockLevel>().kilit = Go("lock", button.transform);
		}
		gm.pauseBtn = Button("Pause", null, null);
		Slider(gm.pauseBtn.gameObject);
		gm.pausePanel = Go("PausePanel");
		Slider(gm.pausePanel);
		Button("Resume", gm.pausePanel.transform, gm.TogglePauseMenu);
		Button("Restart", gm.pausePanel.transform, gm.RestartGame);
		Button("Levels", gm.pausePanel.transform, gm.LevelMenu);
		Button("Menu", gm.pausePanel.transform, gm.MainMenu);
		gm.showLevelNoPanel = Go("LevelNoPanel");
		Slider(gm.showLevelNoPanel);
		Label("LevelNo", gm.showLevelNoPanel.transform, "");
		gm.messageWindowPanel = Go("MessageWindow", null, false);
		Slider(gm.messageWindowPanel);
		gm.dialogLevelCompTextMesh = Label("Result", gm.messageWindowPanel.transform, "");
		gm.nextLevelButton = Button("Next", gm.messageWindowPanel.transform, gm.NextLevelClicked);
		Button("Replay", gm.messageWindowPanel.transform, gm.ReplayGameClicked);
		Button("Levels", gm.messageWindowPanel.transform, gm.LevelMenuClicked);
		gm.timeValueText = Label("Time", null, "");
		gm.carDmgValueText = Label("Damage", null, "");
		gm.dialog = Go("Dialog", camera.transform);
		gm.dialogText = Label("DialogText", gm.dialog.transform, "Restart the level?");
		// A second button named Restart: OnScreen takes the first visible match in creation order,
		// so 'click Restart' runs RestartGame while the pause panel is slid in, else this one,
		// whose parents have no GEAnim.
		Button("Restart", gm.dialog.transform, gm.RestartClicked);
		gm.moreGamesButton = MoreGames(gm.MoreCloseClicked).GetComponent<Button>();
		// One entry per level button, index 0 for level 1: 90 up to 160 in steps of 10.
		gm.levelTimer = new[] { 90, 100, 110, 120, 130, 140, 150, 160 };
		gm.levelCompStr = Enumerable.Range(1, 8).Select(n => "!!! Level " + n + " Completed !!!").ToArray();
		// Select passes 1 to 8 to Cargo, giving prefabs cargo1 to cargo8 that stay out of the
		// scene until instantiated.
		gm.cargoPrefab = Enumerable.Range(1, 8).Select(Cargo).ToArray();
		gm.checkpointClip = Clip("checkpoint");

		var truck = gm.truck = Go("truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<Collider>();
		truck.AddComponent<Drivetrain>();
		var controls = truck.AddComponent<AxisCarController>();
		// Disabled from the start: it still gets Awake when the scene is woken, but no
		// FixedUpdate, so it reads no input and does not overwrite the gear that 'drive' sets
		// until something enables it.
		controls.enabled = false;
		truck.AddComponent<CarDamage>();
		truck.AddComponent<SoundController>();
		var gauges = truck.AddComponent<GearTextScreen>();
		gauges.gearText = Label("Gear", null, "");
		gauges.speedValue = Label("Speed", null, "");
		var exhaust = truck.AddComponent<Exhost>();
		exhaust.exhost1 = Go("exhaust1", truck.transform);
		exhaust.exhost1.AddComponent<ParticleSystem>();
		exhaust.exhost2 = Go("exhaust2", truck.transform);
		exhaust.exhost2.AddComponent<ParticleSystem>();
		var path = truck.AddComponent<FollowPath>();
		// 24 points, 40 apart in z and zigzagging in x: odd ones at -30, even ones at 30, so wp1
		// is (-30, 0, 40) and wp2 is (30, 0, 80).
		path.wayPoint = Enumerable.Range(1, 24).Select(i => Go("wp" + i, null, true, new Vector3(i % 2 == 0 ? 30 : -30, 0, 40 * i)).transform).ToArray();
		// Marker prefabs are out of the scene, so nothing tagged WayPoint exists for 'trigger'
		// until a copy is instantiated.
		path.wpgo = Marker("marker");
		path.wpParkgo = Marker("parking");
		path.yongo = Go("arrow", truck.transform, true, new Vector3(0, 3, 0));
		gm.cargoPos = Go("CargoPos", null, true, new Vector3(0, 2, -6)).transform;
		gm.kasa = Go("trailer", null, true, new Vector3(0, 0, -6));
		gm.kasa.AddComponent<Rigidbody>();
		cameras.target = truck.transform;

		var pedalPanel = Go("Pedals");
		Button("Gas", pedalPanel.transform, null);
		Button("Brake", pedalPanel.transform, null);
		// The pedal buttons have no click listener; Program's press and release look these actions
		// up by the button names, which must match.
		pedals["Gas"] = (controls.GazBasildi, controls.GazBirakildi);
		pedals["Brake"] = (controls.FrenBasildi, controls.FrenBirakildi);
		var driver = Go("vincent").AddComponent<vincent>();
		driver.driverGO = Go("driver", truck.transform);
		driver.vincentGO = Go("walker", null, true, new Vector3(4, 0, 2));
		driver.vincentGO.AddComponent<Animator>();
		driver.carCameraGO = camera;
		driver.cameraButton = Button("Camera", null, null).gameObject;
		driver.gazFrenPanel = pedalPanel;
		driver.truckTr = truck.transform;
		driver.kasa = gm.kasa.transform;

		var radio = Go("Radio", null, true, new Vector3(600, 80, 0));
		// Camera.ScreenPointToRay maps screen (x, y) to world (x, y) along +z, so the ray for a
		// screen point hits this 120 by 60 box for x 540 to 660 and y 50 to 110.
		radio.AddComponent<Collider>().size = new Vector3(120, 60, 1);
		var player = radio.AddComponent<touchcheck>();
		player.sarki1 = Clip("song");
		player.teyplight = Go("light", radio.transform);
		var hint = Go("TiltIntro").AddComponent<MobileTiltIntro>();
		hint.description = Label("TiltDescription", hint.transform, "Tilt the device to steer").gameObject;
		var help = Go("Help");
		Label("HelpText", help.transform, "Drive through the three markers and park before time runs out.");
		Button("OK", help.transform, help.AddComponent<buttonanim>().Clicked);
		var sounds = Go("GameSoundController");
		sounds.AddComponent<AudioSource>();
		var soundController = sounds.AddComponent<GameSoundController>();
		soundController.audioSources = new[] { Go("source1", sounds.transform).AddComponent<AudioSource>(), Go("source2", sounds.transform).AddComponent<AudioSource>() };
		(soundController.Slider, soundController.clickSound, soundController.CarCrashSound) = (Clip("slider"), Clip("click"), Clip("crash"));
		(soundController.coinHitSound, soundController.pickUpSound, soundController.moneyPickupSound) = (Clip("coin"), Clip("pick up"), Clip("money"));
		Go("BgMusic").AddComponent<BgMusic>().bgClip = Clip("game music");
	}

	/// <summary>
	/// The parent is set before the position, so position is taken as world: the arrow under a
	/// truck at the origin gets local (0, 3, 0); while building, SetActive wakes nothing.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, bool active = true, Vector3 position = default)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		go.SetActive(active);
		return go;
	}

	static GameObject MainCamera()
	{
		// Tagged so Camera.main finds it; Game adds the follow camera scripts to this same object.
		var camera = Go("Main Camera", null, true, new Vector3(0, 3, -8));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GEAnim Slider(GameObject go) => go.AddComponent<GEAnim>();

	static Text Label(string name, Transform parent, string text)
	{
		var label = Go(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Button(string name, Transform parent, UnityAction click)
	{
		var button = Go(name, parent).AddComponent<Button>();
		if (click != null) button.onClick.AddListener(click);
		return button;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>The more-games button, shown by LoadXML once a game is picked, with its close button.</summary>
	static GEAnim MoreGames(UnityAction close)
	{
		var button = Button("MoreGames", null, null);
		// Starts locked, so 'click MoreGames' reports it locked until a script sets interactable.
		button.interactable = false;
		button.gameObject.AddComponent<RawImage>();
		var list = Go("LoadXML").AddComponent<LoadXML>();
		list.buttonGO = button.gameObject;
		list.headerButton = Label("MoreGamesTitle", button.transform, "More Games");
		list.thisGameName = GameName;
		list.listUrl = server + "links/moregames.xml";
		list.RecomendedGames = new List<LoadXML.moreGamesLnks>();
		button.onClick.AddListener(list.GoGameLink);
		Button("MoreClose", button.transform, close);
		return Slider(button.gameObject);
	}

	static GameObject Cargo(int level)
	{
		var cargo = Go("cargo" + level);
		cargo.tag = "cargo";
		// Two boxes stacked at y 0 and 1, each with all rigidbody motion frozen and its own sound
		// and CargoCheck.
		for (int i = 0; i < 2; i++)
		{
			var box = Go("box", cargo.transform, true, new Vector3(0, i, 0));
			box.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			box.AddComponent<Collider>();
			box.AddComponent<AudioSource>().clip = Clip("cargo fell");
			box.AddComponent<CargoCheck>();
		}
		return Engine.Prefab(cargo);
	}

	static GameObject Marker(string name)
	{
		var marker = Go(name);
		marker.tag = "WayPoint";
		marker.AddComponent<Collider>();
		return Engine.Prefab(marker);
	}
}
