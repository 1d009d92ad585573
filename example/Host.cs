// Plays the Unity player's part: loads the game's scenes, runs frames at 30 a second, and turns
// typed lines into the player's taps, keys, slides and drags. After each line it prints a status.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using GlobalScripts;

public static class Host {

	/// <summary>
	/// Returned for an unknown first word, a missing or extra argument, or a number that does not
	/// parse.
	/// </summary>
	const string Usage = "usage: tap NAME | key NAME | wait SECONDS | slide VALUE | drag DX DY | point X Y";

	// The object holding the loaded scene's controller script; the scene builders set it.
	public static GameObject controller;

	/// <summary>
	/// Prints the menu's status, then runs one line at a time until input ends or the game calls
	/// Application.Quit, printing Run's reply to each.
	/// </summary>
	static void Main () {
		Start("MainMenu");
		Console.WriteLine(Status());
		string line;
		while (!Player.ended && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
	}

	/// <summary>
	/// Resets the engine statics that an earlier Start could leave behind, then loads the scene and
	/// runs one frame, so the scene's Start methods have run before the first status.
	/// </summary>
	public static void Start (string scene) {
		Scenes.Register();
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Input.mouseHeld = false;
		Player.ended = false;
		Player.Load(scene);
		Frames(1);
	}

	public static string Run (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a = 0, b = 0;
		// Numbers parse with the invariant culture, so 0.5 reads the same in every locale. When
		// parsing fails, the guarded case below does not match and the usage text comes back.
		bool one = w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a);
		bool two = w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
			&& float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
		switch (w.Length == 0 ? "" : w[0]) {
		case "tap" when w.Length == 2:
			GameObject button = GameObject.Find(w[1]);
			// Find sees only objects active in their hierarchy, so a button on a hidden panel
			// counts as not showing.
			if (button == null || button.GetComponent<UIButton>() == null) return "no button " + w[1] + " is showing\n" + Status();
			// The level buttons 1 to 5 call ClickLevel with themselves.
			Frames(1, () => controller.SendMessage(char.IsDigit(w[1][0]) ? "ClickLevel" : w[1], button.GetComponent<UIButton>()));
			break;
		case "key" when w.Length == 2:
			Input.keyDown = w[1];
			Frames(1);
			break;
		case "wait" when one:
			// Thirty frames a second: wait 2 runs 60 frames and wait 0.1 runs 3.
			Frames((int)Math.Round(a * 30));
			break;
		case "slide" when one:
			GameManager gm = controller.GetComponent<GameManager>();
			// The slider counts only while its panel is active. The value is set and the message
			// sent inside the frame, after Start and before Update.
			if (gm == null || !gm.slider.gameObject.activeInHierarchy) return "no slider is showing\n" + Status();
			Frames(1, () => {
				gm.slider.value = a;
				controller.SendMessage("ChangeSliderValue");
			});
			break;
		case "drag" when two:
			// The first held frame keeps the finger still, because TouchController reports a move
			// only when the finger was also held the frame before. Then drag 100 -50 moves 10 and
			// -5 pixels in each of ten frames before release.
			Input.mouseHeld = true;
			Frames(1);
			for (int i = 0; i < 10; i++) {
				Input.mousePosition += new Vector3(a / 10, b / 10, 0);
				Frames(1);
			}
			Input.mouseHeld = false;
			Frames(1);
			break;
		case "point" when two:
			Input.mousePosition = new Vector3(a, b, 0);
			Frames(1);
			break;
		default:
			return Usage;
		}
		return Status();
	}

	/// <summary>
	/// Input goes only to the first frame. Frames stop once Application.Quit has ended the run, and
	/// a count of 0 runs none.
	/// </summary>
	static void Frames (int count, Action input = null) {
		for (int i = 0; i < count && !Player.ended; i++) {
			GameObject scene = controller;
			Player.Frame(1 / 30f, i == 0 ? input : null);
			// A scene just loaded runs its first frame before the player can touch it.
			if (controller != scene) Player.Frame(1 / 30f);
		}
	}

	/// <summary>
	/// A GUIController means the main menu is loaded; otherwise the battle's GameManager must be on
	/// the controller. lockImage index 0 is listed as level 1.
	/// </summary>
	public static string Status () {
		GUIController gui = controller.GetComponent<GUIController>();
		if (gui != null) {
			List<string> locked = new List<string>();
			for (int i = 0; i < gui.lockImage.Length; i++) {
				if (gui.lockImage[i].activeSelf) locked.Add((i + 1).ToString());
			}
			return Showing(gui.MainMenu, gui.ExitMenu, gui.LevelSelect, gui.loading) + " locked " + (locked.Count == 0 ? "none" : string.Join(",", locked))
				+ " sound " + (gui.soundt.activeSelf ? "on" : "off") + " music " + (gui.musict.activeSelf ? "on" : "off") + " volume " + F(AudioListener.volume);
		}
		GameManager gm = controller.GetComponent<GameManager>();
		// The main camera's parent names the mount it sits on; with no parent it shows as free.
		Transform parent = Camera.main.transform.parent;
		return Showing(gm.briefingcamera, gm.ingame, gm.slight, gm.pauseMenu, gm.missionCom, gm.complete, gm.missionFail)
			+ " level " + GlobalInfo.levelnumber + " clock " + gm.timelabel.text + " health " + F(gm.myHealth.fillAmount) + " enemies " + GameManager.childcount
			+ " cannon " + F(gm.firebutton.fillAmount) + " missile " + F(gm.missilebutton.fillAmount) + " fov " + F(Camera.main.fieldOfView)
			+ " timescale " + F(Time.timeScale) + " sub " + gm.mysubmarine.transform.position + " camera " + (parent == null ? "free" : parent.name);
	}

	/// <summary>
	/// Puts the names of the given panels that are active in their hierarchy after the loaded
	/// scene's name, as in MainMenu [MainMenu].
	/// </summary>
	static string Showing (params GameObject[] panels) {
		List<string> names = new List<string>();
		foreach (GameObject p in panels) {
			if (p.activeInHierarchy) names.Add(p.name);
		}
		return Application.loadedLevelName + " [" + string.Join(" ", names) + "]";
	}

	/// <summary>
	/// At most two decimals, with a point: 0.756 gives 0.76 and 1 gives 1.
	/// </summary>
	static string F (float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
}
