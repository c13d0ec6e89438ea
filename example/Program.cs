// The host: plays the engine's part, building each scene from the game's scripts and running frames from input lines.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each command advances time in steps of this length, and Frames turns a number of seconds
	/// into a count of these steps.
	/// </summary>
	const float frame = 1f / 30;
	/// <summary>
	/// Application.LoadLevel(int) and loadedLevel use the order of this list, and each name must
	/// match a case in Build.
	/// </summary>
	static readonly string[] levels = { "menu", "playername", "Level Selection", "First", "Clasic", "Game Over" };

	public static void Main() { Run(Console.In, Console.Out); }

	public static void Run(TextReader input, TextWriter output)
	{
		// Reset comes first because it points logging at output and clears PlayerPrefs, input and
		// quit. Build must be set before Load, because Load calls it.
		Engine.Reset(output);
		Engine.Levels = levels;
		Engine.Build = Build;
		Engine.Load("menu");
		// Reads one command per line until the input ends or Application.Quit sets Engine.quit;
		// any lines after a quit are never read.
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) Command(line.Trim());
	}

	public static void Command(string line)
	{
		var words = line.Split(' ');
		// The argument is everything after the first word, trimmed, so "type Ann Lee" gives "Ann
		// Lee". An empty line splits into one empty word and falls to the empty case.
		string arg = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			// A click sets press and release in the same single frame. If Aim finds no target, no
			// frame passes.
			case "click": if (Aim(arg)) { Input.down = Input.up = true; Frames(frame); } break;
			case "down": if (Aim(arg)) { Input.down = true; Frames(frame); } break;
			case "up": if (Aim(arg)) { Input.up = true; Frames(frame); } break;
			// GetKeyDown sees the key only in this one frame, because Step clears pressed at the
			// end of the frame.
			case "key": Input.pressed.Add(Key(arg)); Frames(frame); break;
			// The key counts as pressed for the first frame and held for all of them, then it is
			// released; "hold RightArrow 1" steps 30 frames. A missing word throws
			// IndexOutOfRangeException.
			case "hold":
				var key = Key(words[1]);
				Input.pressed.Add(key);
				Input.held.Add(key);
				Frames(Number(words[2]));
				Input.held.Remove(key);
				break;
			// Takes no frame; the value stays in Input.acceleration for every later frame until
			// the next tilt.
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
			// GUI.TextField returns this text only during this frame, because Step clears it
			// afterwards.
			case "type": GUI.typed = arg; Frames(frame); break;
			case "wait": Frames(Number(arg)); break;
			case "show": Show(); break;
			case "": break;
			default: Engine.Log("unknown command: " + line); break;
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same in every locale; text that is not a number
	/// throws FormatException.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
	/// <summary>
	/// The name must match a KeyCode member exactly, case included, or Enum.Parse throws
	/// ArgumentException.
	/// </summary>
	static KeyCode Key(string text) { return (KeyCode)Enum.Parse(typeof(KeyCode), text); }

	static void Frames(float seconds)
	{
		// Rounds to the nearest whole number of frames and never uses fewer than one: "wait 2.1"
		// gives 63 frames and "wait 0" gives one. The loop stops early once a frame has quit.
		for (int i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0 && !Engine.quit; i--) Engine.Step(frame);
	}

	// Puts the pointer on the screen point of the named active object that has a Collider.
	static bool Aim(string name)
	{
		// When names repeat, the first match in Engine.Objects order is used.
		var target = Engine.Objects.Find(o => o.name == name && o.active && o.GetComponent<Collider>() != null);
		if (target == null)
		{
			Engine.Log("no clickable object " + name);
			return false;
		}
		// Example: the menu's play button at (0, 2), with the camera at (0, 0, -10) and a half
		// width of 5 × 480 / 800 = 3, gives viewport (0.5, 0.7) and pointer (240, 560).
		// ScreenPointToRay maps that point back to world (0, 2), where Physics.Raycast finds the
		// button.
		Vector3 view = Camera.main.WorldToViewportPoint(target.transform.position);
		Input.mousePosition = new Vector3(view.x * Screen.width, view.y * Screen.height, 0);
		return true;
	}

	static void Show()
	{
		foreach (var o in Engine.Objects)
		{
			if (!o.active) continue;
			var text = o.GetComponent<GUIText>();
			Engine.Log(o.name + " " + o.transform.position + (text ? " \"" + text.text + "\"" : ""));
		}
		// Keys come out in sorted order, and values are formatted with the invariant culture.
		foreach (var key in PlayerPrefs.values.Keys)
			Engine.Log(key + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", PlayerPrefs.values[key]));
	}

	/// <summary>
	/// Engine.Load calls this after emptying the scene. A level name with no case here gets only
	/// the log line and an empty scene.
	/// </summary>
	static void Build(string level)
	{
		Engine.Log("scene " + level);
		if (level == "menu") Menu();
		if (level == "playername") NameScreen();
		if (level == "Level Selection") ModeSelection();
		if (level == "First") Arcade();
		if (level == "Clasic") Classic();
		if (level == "Game Over") MainCamera();
	}

	static void Menu()
	{
		var script = ClickingScript<menu>("menu");
		script.clicked = Clip("click");
		script.play = Button("play", 0, 2);
		script.exit = Button("exit", 0, -2);
		script.MoreButton = Button("more", 0, 0);
		Button("soundpaly", -1.5f, -4);
		Button("soundstop", 1.5f, -4);
		MainCamera();
	}

	static void NameScreen()
	{
		var script = ClickingScript<EditText>("EditText");
		script.adio = Clip("click");
		script.Nextbutton = Button("next", 1.5f, -2);
		script.backButton = Button("back", -1.5f, -2);
		MainCamera();
	}

	static void ModeSelection()
	{
		var script = ClickingScript<Selection>("Selection");
		script.clicked = Clip("click");
		script.Arcad = Button("arcad", 0, 1.5f);
		script.Clasic = Button("clasic", 0, -1.5f);
		MainCamera();
	}

	static void Arcade()
	{
		var car = Make("car", 0, 0);
		// With the Collider2D, Engine.Collide reports contacts between the car and obstacle
		// clones, which copy their prefab's Collider2D.
		car.AddComponent<Collider2D>();
		var script = car.AddComponent<movement>();
		script.car = car;
		script.road = Prefab("road");
		script.creatpos = 36;
		script.prefab1 = Obstacle("obstacle1");
		script.prefab2 = Obstacle("obstacle2");
		script.prefab3 = Obstacle("obstacle3");
		script.prefab4 = Obstacle("obstacle4");
		script.prefab5 = Obstacle("obstacle5");
		script.btnpause = Button("pause", -2.4f, -4.5f);
		script.btnresume = Button("resume", 0, 1.5f);
		script.btnmenu = Button("menu", 0, 0);
		script.btnexit = Button("exit", 0, -1.5f);
		script.btnrestart = Button("restart", 0, -3);
		script.buttonrace = Button("race", 2.4f, -4.5f);
		// The SpriteRenderer starts with no sprite.
		script.buttonrace.AddComponent<SpriteRenderer>();
		script.raceSpritePressed = new Sprite { name = "race pressed" };
		script.raceSpriteUnpressed = new Sprite { name = "race" };
		script.scoreTxt = Make("score", -2, 4.5f).AddComponent<GUIText>();
		script.scoreTxt.text = "$0";
		script.targetPosition = Make("targetPosition", 0, -2);
		script.clicked = Clip("click");
		script.Blast = Clip("blast");
		MainCamera().AddComponent<carFollow>().target = car.transform;
	}

	static void Classic()
	{
		var car = Make("car", 0, -3);
		car.AddComponent<Thremovement>();
		var road = Make("CreateRoad", 0, 0).AddComponent<CreateRoad>();
		road.raod = Prefab("road");
		road.car = car;
		var enemies = Make("EanimyCars", 0, 0).AddComponent<EanimyCars>();
		enemies.prefab1 = Prefab("enemy up");
		// The script is added to the prefab, so each Instantiate copies it field by field and
		// every enemy clone keeps speed 2.
		enemies.prefab1.AddComponent<EanimyCarMove>().speed = 2;
		enemies.prefab2 = Prefab("enemy down");
		enemies.prefab2.AddComponent<EanimyCarMove1>().speed = 2;
		var countdown = Make("TimeMonitering", 0, 0).AddComponent<TimeMonitering>();
		countdown.timeText = Make("time", 2, 4.5f).AddComponent<GUIText>();
		countdown.timeText.text = "60";
		var follow = MainCamera().AddComponent<CameraController>();
		follow.cameraTarget = car;
		follow.player = car;
	}

	// A screen's script, on an object with the AudioSource that it plays its click on.
	static T ClickingScript<T>(string name) where T : Component, new()
	{
		// The AudioSource sits on the same object because MonoBehaviour.audio looks for it there
		// with GetComponent.
		var o = Make(name, 0, 0);
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	// Made last in each scene, so its Update runs after the others' in a frame; it stands at z -10, before the sprites.
	static GameObject MainCamera()
	{
		// Camera.main returns the first active object with a Camera, and this is the only such
		// object in each scene built here.
		var camera = Make("Main Camera", 0, 0);
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	static GameObject Make(string name, float x, float y)
	{
		var o = Prefab(name);
		o.transform.position = new Vector3(x, y, 0);
		// Joining Engine.Objects puts the object in the scene. List order sets the order of Awake,
		// Start and Update calls, and the order in which Aim and Raycast search.
		Engine.Objects.Add(o);
		return o;
	}

	// Out of the scene until instantiated.
	static GameObject Prefab(string name) { return new GameObject(name); }

	static GameObject Obstacle(string name)
	{
		var o = Prefab(name);
		o.AddComponent<Collider2D>();
		return o;
	}

	static GameObject Button(string name, float x, float y)
	{
		var o = Make(name, x, y);
		// The tag copies the name, and the Collider lets both Aim and Physics.Raycast find the
		// object.
		o.tag = name;
		o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// The name is what PlayOneShot writes in its "sound" log line.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
