// The host: does the engine's part. It builds a scene's objects as the scene file would, calls the
// scripts' Awake and Start, and runs one frame (Update, then OnGUI) for each typed command.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host {
	/// <summary>
	/// The current scene's root script. Open replaces it, Run and Status read it, and the tests
	/// cast it to the scene's script type.
	/// </summary>
	public static MonoBehaviour script;

	static void Main (string[] args) {
		// Width and height are parsed only when both are given; otherwise the screen is 480 by
		// 320. Status is printed once after opening and again after every command.
		Open(args[0], args.Length > 2 ? int.Parse(args[1]) : 480, args.Length > 2 ? int.Parse(args[2]) : 320);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine(Status());
		}
	}

	public static void Open (string level, int width, int height) {
		// Screen size and level name are set before Build, Awake and Start, so those calls already
		// see the new values.
		Screen.width = width;
		Screen.height = height;
		Application.loadedLevelName = level;
		script = Build(level);
		script.gameObject.SendMessage("Awake");
		script.gameObject.SendMessage("Start");
	}

	static MonoBehaviour Build (string level) {
		if (level == "mainMenu") return Fill(new GameObject(level).AddComponent<mainMenuScript>());
		if (level == "options") return Fill(new GameObject(level).AddComponent<optionsScript>());
		// Any level name other than mainMenu or options builds a race scene, so track1 and unknown
		// names alike yield a mainSceneScript.
		mainSceneScript race = new GameObject(level).AddComponent<mainSceneScript>();
		race.vehicles = new GameObject[] { Car("car0"), Car("car1") };
		race.playerResps = new GameObject[] { new GameObject("resp0"), new GameObject("resp1") };
		race.playerResps[0].transform.position = new Vector3(10, 0, 5);
		race.playerResps[1].transform.position = new Vector3(-30, 0, 60);
		race.camera = new GameObject("camera");
		race.camera.AddComponent<Camera>();
		race.camera.AddComponent<CarCameras>();
		race.finish = Zone("Finish");
		race.nextTrack = "track2";
		race.timeToWin = 60;
		// Fill runs after the hand-set fields, so race.camera and race.finish are kept. youLoose
		// exists only after Fill, so hiding it must come last.
		Fill(race);
		race.youLoose.gameObject.SetActive(false);
		return race;
	}

	static GameObject Car (string name) {
		GameObject car = new GameObject(name);
		car.AddComponent<CarControl>();
		car.AddComponent<CarDynamics>();
		car.AddComponent<MobileCarController>();
		return car;
	}

	static GameObject Zone (string tag) {
		GameObject zone = new GameObject(tag);
		zone.tag = tag;
		return zone;
	}

	// Gives every public object field that is still empty an object of its own.
	static MonoBehaviour Fill (MonoBehaviour s) {
		// Only fields of type GameObject or of a Component type are filled, each with a new
		// GameObject named after the field; bools, strings and arrays are left alone.
		foreach (FieldInfo f in s.GetType().GetFields()) {
			if (f.GetValue(s) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(s, new GameObject(f.Name));
			else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(s, new GameObject(f.Name).AddComponent(f.FieldType));
		}
		return s;
	}

	// tap X Y, wait S, enter TAG (start, Finish, car, dead) or load LEVEL.
	public static void Run (string line) {
		// Empty entries are dropped, so extra spaces are allowed and a blank line does nothing,
		// not even advancing time.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (w[0] == "load") {
			// A load reopens at once and runs no frame, so time does not advance.
			Open(w[1], Screen.width, Screen.height);
			return;
		}
		// The level name is taken before the frame so that a LoadLevel call during Update or OnGUI
		// can be detected afterwards.
		string level = Application.loadedLevelName;
		mainSceneScript race = script as mainSceneScript;
		// Advances 0.02 s per command, or S seconds for wait S, scaled by timeScale. For example,
		// wait 3 at scale 1 adds 3, and at scale 0 adds nothing.
		Time.time += (w[0] == "wait" ? Number(w[1]) : 0.02f) * Time.timeScale;
		if (w[0] == "tap") GUI.tap = new Vector2(Number(w[1]), Number(w[2]));
		// In a non-race scene an enter command only advances time and runs the frame.
		if (w[0] == "enter" && race) {
			// start and Finish use the scene's own objects; any other tag, such as dead or car,
			// gets a new object carrying that tag.
			GameObject zone = w[1] == "start" ? race.start : w[1] == "Finish" ? race.finish : Zone(w[1]);
			race.currentVhicle.SendMessage("OnTriggerEnter", zone.GetComponent<Collider>() ?? zone.AddComponent<Collider>());
		}
		script.gameObject.SendMessage("Update");
		script.gameObject.SendMessage("OnGUI");
		// An untaken tap is cleared after the GUI pass so that it cannot fire a control in a later
		// frame.
		GUI.tap = null;
		string loaded = Application.loadedLevelName;
		// Only mainMenu and options are rebuilt. Other names, such as garage or choseTrack, change
		// only loadedLevelName, and the old script keeps receiving the following commands.
		if (loaded != level && (loaded == "mainMenu" || loaded == "options")) Open(loaded, Screen.width, Screen.height);
	}

	static float Number (string text) {
		// Invariant culture makes 12.3456 parse with a dot as the decimal separator in every
		// locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static string Status () {
		string s = "level " + Application.loadedLevelName + " | prefs";
		foreach (var p in PlayerPrefs.values) s += " " + p.Key + "=" + p.Value;
		s += " | volume " + AudioListener.volume + ", quality " + QualitySettings.currentLevel + ", timeScale " + Time.timeScale
			+ ", ads loaded " + AdmobAd.Instance().loaded + ", shown " + AdmobAd.Instance().shown + ", quit " + Application.quitCalled;
		mainMenuScript menu = script as mainMenuScript;
		if (menu) s += "\nmenu: loading effect " + menu.loadingEffect.activeSelf;
		mainSceneScript race = script as mainSceneScript;
		// The race lines below are added only when the scene is a race.
		if (!race) return s;
		GameObject car = race.currentVhicle;
		Vector3 at = car.transform.position;
		MobileCarController controller = car.GetComponent<MobileCarController>();
		CarControl control = car.GetComponent<CarControl>();
		return s + "\nrace: car " + car.name + " at (" + at.x + ", " + at.y + ", " + at.z + "), far clip " + race.camera.camera.farClipPlane
			+ ", camera on " + race.camera.GetComponent<CarCameras>().target.gameObject.name
			+ ", skidmarks " + (bool)car.GetComponent<CarDynamics>().skidmarks
			+ ", isButtons " + controller.isButtons + ", isGameOver " + controller.isGameOver
			+ "\nshown: arrows " + race.buttonLeft.gameObject.activeSelf + ", pause menu " + race.pausedMenu.gameObject.activeSelf
			+ ", loss overlay " + race.youLoose.gameObject.activeSelf
			+ "\nisPaused " + race.isPaused + ", gameTime " + race.gameTime + ", isWin " + race.isWin + ", isLoose " + race.isLoose
			+ " | car isStart " + control.isStart + ", isFinish " + control.isFinish + ", isCarFound " + control.isCarFound + ", isAlife " + control.isAlife;
	}
}
