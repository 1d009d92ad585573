// The scenes the game loads, built from the game's own classes in their plainest layout; art is
// left out. Prefabs are kept inactive; Instantiate makes live copies.
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Assigning by key overwrites, so Host.Start can register again on each run. Player.Frame
	/// keeps loading while a load is pending, so asking for Loading lands in BattleField within the
	/// same frame.
	/// </summary>
	public static void Register () {
		Application.scenes["MainMenu"] = MainMenu;
		// The loading screen shows nothing and loads the battle.
		Application.scenes["Loading"] = () => Application.LoadLevel("BattleField");
		Application.scenes["BattleField"] = BattleField;
	}

	/// <summary>
	/// The parent is set first and the local pose after, because setting a parent keeps the world
	/// pose; x, y and z are therefore relative to the parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localRotation = Quaternion.identity;
		return o;
	}

	/// <summary>
	/// Returns its argument so a builder can switch an object off in the same expression that makes
	/// it.
	/// </summary>
	static GameObject Off (GameObject o) {
		o.SetActive(false);
		return o;
	}

	// A panel holding buttons named after the methods they call.
	static GameObject Panel (string name, GameObject parent, params string[] buttons) {
		GameObject panel = Obj(name, parent);
		// Host's tap finds a button by this name and sends the name itself as the message.
		foreach (string b in buttons) Obj(b, panel).AddComponent<UIButton>();
		return panel;
	}

	/// <summary>
	/// Host.Status reads the panels, lock images and sound and music flags set here, through
	/// Host.controller.
	/// </summary>
	static void MainMenu () {
		Obj("Admob").AddComponent<Ad>();
		GameObject root = Obj("GUI");
		GUIController gui = root.AddComponent<GUIController>();
		gui.MainMenu = Panel("MainMenu", root, "ClickPlay", "ClickExit", "ClickSound", "ClickMusic", "ClickMore", "ClickRate");
		gui.ExitMenu = Off(Panel("ExitMenu", root, "ClickYes", "ClickNo"));
		gui.LevelSelect = Off(Panel("LevelSelect", root, "ClickBack", "1", "2", "3", "4", "5"));
		gui.loading = Off(Obj("loading", root));
		gui.soundt = Obj("soundt", gui.MainMenu);
		gui.soundf = Obj("soundf", gui.MainMenu);
		gui.musict = Obj("musict", gui.MainMenu);
		gui.musicf = Obj("musicf", gui.MainMenu);
		gui.lockImage = new GameObject[5];
		// The lock images sit under LevelSelect, and Status reads their activeSelf, which stays
		// true while the panel is hidden.
		for (int i = 0; i < 5; i++) gui.lockImage[i] = Obj("lock" + (i + 1), gui.LevelSelect);
		Host.controller = root;
	}

	/// <summary>
	/// An inactive prefab with AutoDestruct; Instantiate makes its active copies.
	/// </summary>
	static GameObject Effect (string name) {
		GameObject o = Off(Obj(name));
		o.AddComponent<AutoDestruct>();
		return o;
	}

	/// <summary>
	/// An inactive shot prefab with a 0.2 sphere and the given explosion effect. Only the jerky
	/// value differs between the two shots: 5 for the shell and 0.5 for the missile.
	/// </summary>
	static GameObject Shot (string name, float jerky, GameObject explosion) {
		GameObject o = Off(Obj(name));
		o.AddComponent<Collider>().radius = 0.2f;
		MissileBehaviour m = o.AddComponent<MissileBehaviour>();
		m.explosion = explosion;
		m.jerky = jerky;
		return o;
	}

	/// <summary>
	/// The tag doubles as the name. DestroyShip starts disabled, and MoveAiTank enables it once pd
	/// reaches 0.
	/// </summary>
	static void Ship (GameObject mission, string tag, float x, float z) {
		GameObject s = Obj(tag, mission, x, 0, z);
		s.tag = tag;
		s.AddComponent<MoveAiTank>();
		s.AddComponent<Collider>().radius = 4;
		DestroyShip d = s.AddComponent<DestroyShip>();
		d.Health = Obj("health", s, 0, 6, 0);
		d.enabled = false;
	}

	/// <summary>
	/// The bunker faces the origin: at x 0, z 150 it looks along -z. Cannons stand 3 apart around
	/// the centre, at -3, 0 and 3 for three cannons and at 0 for one, each with a spawn point 7
	/// ahead.
	/// </summary>
	static void Bunker (GameObject mission, float x, float z, int cannons, GameObject shell, GameObject flame) {
		GameObject b = Obj("Bunker", mission, x, 0, z);
		b.tag = "Bunker";
		b.transform.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
		b.AddComponent<Collider>().radius = 5;
		BunkerScripts s = b.AddComponent<BunkerScripts>();
		s.carrons = new Transform[cannons];
		s.carronSPs = new Transform[cannons];
		for (int i = 0; i < cannons; i++) {
			s.carrons[i] = Obj("cannon", b, 3 * i - 3 * (cannons - 1) / 2f, 2, 0).transform;
			s.carronSPs[i] = Obj("spawn", s.carrons[i].gameObject, 0, 0, 7).transform;
		}
		s.bunkerShell = shell;
		s.bunkerFlame = flame;
		s.myHealthbar = Obj("health", b, 0, 8, 0);
	}

	/// <summary>
	/// Host.controller is set at once to the GameManager's object, which Host's Status, tap and
	/// slide read.
	/// </summary>
	static void BattleField () {
		GameObject root = Obj("GameManager");
		GameManager gm = root.AddComponent<GameManager>();
		Host.controller = root;
		GameObject explosion = Effect("explosion");

		GameObject controller = Obj("Controller");
		controller.AddComponent<TouchController>();
		GameObject sub = Obj("Submarine");
		sub.tag = "MyShip";
		// TurretController's ray starts at the turret, inside this 1.5 sphere, and Raycast skips a
		// collider that holds the origin, so the sub never aims at itself.
		sub.AddComponent<Collider>().radius = 1.5f;
		sub.AddComponent<ShipController>();
		sub.AddComponent<RadarSystem>().enabled = false;
		GameObject turret = Obj("turret", sub);
		TurretController tc = sub.AddComponent<TurretController>();
		tc.turret = turret.transform;
		tc.firePoint = Obj("firePoint", turret, 0, -0.6f, 2).transform;
		tc.shell = Shot("shell", 5, explosion);
		tc.missile = Shot("missile", 0.5f, explosion);
		CameraController cc = sub.AddComponent<CameraController>();
		cc.turret = turret.transform;
		cc.touch = controller;
		gm.mysubmarine = sub;
		gm.specialCameraPos = Obj("specialCameraPos", turret, 0, 0.17f, 0.032f);
		// An inactive source object for the sunk submarine, with DestroyShip marked ismine.
		GameObject wreck = Off(Obj("SubmarineWreck"));
		DestroyShip d = wreck.AddComponent<DestroyShip>();
		d.ismine = true;
		d.Health = Obj("health", wreck, 0, 3, 0);
		gm.mytankdestroypar = wreck;

		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>().target = sub.transform;
		gm.Lisenter = Obj("Listener");

		// The UI camera looks away from the battle; the zoom slider's collider stands in front of it.
		GameObject ui = Obj("UICamera", null, 10000, 0, 0);
		gm.mainNGUIcamera = ui;
		gm.NGUIcamera = ui.AddComponent<Camera>();
		gm.ingame = Panel("ingame", ui, "TankShoot", "UpPress", "UpRelease", "DownPress", "DownRelease", "sight", "CameraTrans", "Pause");
		// Find only sees objects active in their hierarchy, so each button is looked up while the
		// UI is still on. The missile panel and the UI camera are switched off only after the last
		// Find.
		gm.firebutton = GameObject.Find("TankShoot").AddComponent<UISprite>();
		gm.missile = Panel("missile", gm.ingame, "MissileShoot");
		gm.missilebutton = GameObject.Find("MissileShoot").AddComponent<UISprite>();
		Off(gm.missile);
		gm.MangButton = GameObject.Find("sight");
		gm.myHealth = Obj("health", gm.ingame).AddComponent<UISprite>();
		gm.timelabel = Obj("clock", gm.ingame).AddComponent<UILabel>();
		gm.slight = Off(Obj("slight", ui));
		// The slider sits 10 ahead of the UI camera and 6 to its right, with a sphere of radius 1
		// for touches.
		GameObject slider = Obj("slider", gm.slight, 6, 0, 10);
		slider.AddComponent<Collider>().radius = 1;
		gm.slider = slider.AddComponent<UISlider>();
		gm.pauseMenu = Off(Panel("pauseMenu", ui, "Resume", "returnHome"));
		gm.missionCom = Off(Panel("missionCom", ui, "NextLevel", "Replay", "returnHome"));
		gm.complete = Off(Panel("complete", ui, "Replay", "returnHome"));
		gm.missionFail = Off(Panel("missionFail", ui, "Replay", "returnHome"));

		// The radar's view sits in a corner of the UI.
		GameObject radar = Obj("RadarCamera");
		radar.AddComponent<Camera>();
		UIViewport view = radar.AddComponent<UIViewport>();
		view.sourceCamera = gm.NGUIcamera;
		view.topLeft = Obj("radarTopLeft", ui, -9, 5, 10).transform;
		view.bottomRight = Obj("radarBottomRight", ui, -6, 2, 10).transform;
		Off(ui);

		// The briefing panel is top level and starts on, so it is showing when the battle loads.
		gm.briefingcamera = Panel("briefing", null, "Skip", "disableSound");
		gm.briefingLabel = new GameObject[5];
		gm.Mission = new GameObject[5];
		gm.myshippos = new Transform[5];
		for (int i = 0; i < 5; i++) {
			// Briefing labels and missions are built per level index 0 to 4 and start off.
			gm.briefingLabel[i] = Off(Obj("mission " + (i + 1) + " briefing", gm.briefingcamera));
			gm.briefingLabel[i].AddComponent<AudioSource>().enabled = false;
			gm.Mission[i] = Off(Obj("Mission" + (i + 1)));
			// Every level's start point is the same, 2 below the origin.
			gm.myshippos[i] = Obj("start" + (i + 1), null, 0, -2, 0).transform;
		}

		// The bunkers' shell prefab, with separate hit and splash effects; all bunkers share it
		// and the flame.
		GameObject shell = Off(Obj("bunkerShell"));
		shell.AddComponent<Collider>().radius = 0.3f;
		ArtilleryShellBeahviour a = shell.AddComponent<ArtilleryShellBeahviour>();
		a.artilleryshellpar = Effect("shellHit");
		a.otherpar = Effect("splash");
		GameObject flame = Effect("flame");
		// Missions 1 and 2 hold one ship each, mission 3 one bunker with three cannons, mission 4
		// a bunker and a ship, and mission 5 two ships and a bunker.
		Ship(gm.Mission[0], "smallEnemy", 0, 80);
		Ship(gm.Mission[1], "bigEnemy", 0, 100);
		Bunker(gm.Mission[2], 0, 150, 3, shell, flame);
		Bunker(gm.Mission[3], 0, 120, 1, shell, flame);
		Ship(gm.Mission[3], "smallEnemy", -40, 100);
		Ship(gm.Mission[4], "smallEnemy", 0, 70);
		Ship(gm.Mission[4], "bigEnemy", -30, 110);
		Bunker(gm.Mission[4], 30, 150, 1, shell, flame);
		// These equal the enemies placed in each mission above: 1, 1, 1, 2 and 3.
		gm.MissionNumber = new int[] { 1, 1, 1, 2, 3 };
	}
}
