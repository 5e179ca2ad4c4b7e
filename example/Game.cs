// The start: does the engine's part and no more. It builds each scene in build order as its scene
// file would, and plays it with the taps and keys read from standard input, one command a line:
// an object's name taps it, "key Escape" or "key return" presses that key, "wait N" runs N seconds,
// and a public method of the level's GameDialogs (Dia_Success, Btn_Next, …) is called as its
// button would. After each command it runs 0.2 s of frames and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {
	const float frame = 0.02f;
	static int spot;

	static void Main ()
	{
		Console.WriteLine(Open(0));
		for (string line; (line = Console.ReadLine()) != null; )
			Console.WriteLine(Do(line));
	}

	// Starts the game on Android at the scene given and shows its first frame.
	public static string Open (int scene)
	{
		Application.platform = RuntimePlatform.Android;
		Player.scenes = new[] { "mainmenu", "excavatorselection", "LevelSelection" }.Concat(Enumerable.Range(1, 20).Select(i => "Level" + i)).ToArray();
		Player.buildScene = Build;
		Time.timeScale = 1;
		Player.Load(scene);
		Player.Frame(0);
		return Show();
	}

	public static string Do (string command)
	{
		string[] words = command.Split(' ');
		float seconds = 0.2f;
		GameObject target = GameObject.all.FirstOrDefault(g => g.name == command);
		if (words[0] == "key")
			Input.key = words[1];
		else if (words[0] == "wait")
			seconds += float.Parse(words[1], CultureInfo.InvariantCulture);
		else if (target != null) {
			Input.mousePosition = target.transform.position;
			Input.mouseDown = true;
		}
		else
			typeof(GameDialogs).GetMethod(command)?.Invoke(Camera.main.GetComponent<GameDialogs>(), null);
		for (int i = 0; i < Math.Round(seconds / frame); i++)
			Player.Frame(frame);
		return Show();
	}

	// The scene index, then the active objects, a text beside its object.
	static string Show ()
	{
		return Application.loadedLevel + ": " + string.Join(" ", GameObject.all.Where(g => g.activeInHierarchy)
			.Select(g => g.GetComponent<TextMesh>() == null ? g.name : g.name + "=" + g.GetComponent<TextMesh>().text));
	}

	public static void Build (int scene)
	{
		spot = 0;
		GameObject cam = new GameObject("camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		if (scene == 0) {
			mainmenu menu = cam.AddComponent<mainmenu>();
			menu.play = Button("play");
			menu.moreapps = Button("moreapps");
			menu.fb = Button("feedback");
			menu.exit = Button("exit");
		}
		else if (scene == 1) {
			excavatorselectionscript selection = cam.AddComponent<excavatorselectionscript>();
			selection.price = Text("price");
			selection.cash = Text("cash");
			selection.yellow = new GameObject("yellow");
			selection.red = new GameObject("red");
			selection.yelowbusbar = new GameObject("yellowbar");
			selection.whitebusbar = new GameObject("whitebar");
			Button("left");
			Button("right");
			Button("select");
			selection.buy = Button("buy");
			selection.cashdialog = Hidden("cashdialog");
			selection.Okbutton = Button("okbutton", selection.cashdialog);
			selection.t = new GameObject("t");
			selection.t.AddComponent<Renderer>().materials = Enumerable.Range(0, 50).Select(i => new Material()).ToArray();
			selection.mat1 = new Material();
			selection.mat2 = new Material();
		}
		else if (scene == 2) {
			LevelSelection levelSelection = cam.AddComponent<LevelSelection>();
			cam.AddComponent<AudioSource>();
			levelSelection.bsound = new AudioClip();
			levelSelection.backBtn = Button("back");
			levelSelection.loading = Hidden("loading");
			levelSelection.levels = Player.scenes.Skip(3).Select(name => Button(name)).ToArray();
			foreach (GameObject level in levelSelection.levels)
				level.GetComponent<BoxCollider>().enabled = false;
		}
		else {
			TimeController timeController = cam.AddComponent<TimeController>();
			GameDialogs dialogs = cam.AddComponent<GameDialogs>();
			timeController.cam = cam.GetComponent<Camera>();
			timeController.timeTM = Text("time");
			timeController.buttonPaused = Button("pause", new GameObject("excavatorcontrollers"));
			dialogs.success = Hidden("success");
			dialogs.failed = Hidden("failed");
			dialogs.timesup = Hidden("timesup");
			dialogs.gameover = Hidden("gameover");
			dialogs.paused = Hidden("paused");
			dialogs.allBG = Hidden("background");
			dialogs.loading = Hidden("loading");
			dialogs.gearpad = new GameObject("gearpad");
			dialogs.breakpad = new GameObject("brakepad");
			dialogs.racepad = new GameObject("racepad");
		}
	}

	// A tappable object: its own spot on screen, a collider and a sprite.
	static GameObject Button (string name, GameObject parent = null)
	{
		GameObject button = new GameObject(name, parent);
		button.transform.position = new Vector3(spot++ * 2, 0, 0);
		button.AddComponent<BoxCollider>();
		button.AddComponent<SpriteRenderer>();
		return button;
	}

	static GameObject Hidden (string name)
	{
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	static TextMesh Text (string name)
	{
		return new GameObject(name).AddComponent<TextMesh>();
	}
}
