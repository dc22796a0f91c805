// Does the engine's part: builds each scene in code, runs its frames and takes the player's
// actions from standard input, one a line and one frame a line, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one Step per input line until a script calls Application.Quit or input ends.
/// </summary>
public static class Game {
	/// <summary>
	/// Indexed by Application.loadedLevel: Load builds the main menu at 0, the level select at 1
	/// and a level at 2 to 4. Application.LoadLevel(name) finds a scene only by this exact
	/// spelling.
	/// </summary>
	static readonly string[] Scenes = { "Main Menu", "Levels", "Level 1", "level 2", "Level 3" };
	/// <summary>
	/// Holds every uGUI button of the current scene, the canvas that must be enabled for Click to
	/// reach it (null for none) and the action a click runs.
	/// </summary>
	static List<(Button button, Canvas canvas, Action press)> buttons = new List<(Button, Canvas, Action)>();
	static GameObject player;
	/// <summary>
	/// Load sets this so that the next Frame runs Start once, before the first Update.
	/// </summary>
	static bool firstFrame;

	public static void Main() {
		Start();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) Step(line);
	}

	public static void Start() {
		// Keeps float parsing in Step and the numbers Print writes, such as 0.5, independent of
		// the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.scenes = Scenes;
		Application.quit = false;
		Load(0);
		Print();
	}

	public static void Step(string line) {
		Console.WriteLine("> " + line);
		// Splitting at the first space only keeps labels whole: "click Restart Level" gives
		// "Restart Level", and "at 25 -9" gives "25 -9".
		string[] words = line.Split(' ', 2);
		string name = words.Length > 1 ? words[1] : "";
		if (words[0] == "click") Click(name);
		else if (words[0] == "key" && Enum.TryParse(name, out KeyCode key)) Input.down = key;
		else if (words[0] == "hit") Hit(name);
		else if (words[0] == "at" && player != null && name.Split(' ') is [string x, string y]
			&& float.TryParse(x, out float px) && float.TryParse(y, out float py)) Place(px, py);
		else if (line != "") Console.WriteLine("cannot do: " + line);
		// The action is set before the frame so Update and OnGUI see it; Frame then clears key and
		// click, so each lasts one frame.
		Frame();
		// A scene change asked for during the frame happens only after every old script has run;
		// Load then runs the new scene's first frame.
		if (Application.pending is int next) Load(next);
		Print();
	}

	static void Click(string label) {
		// Skips a disabled button or one on a disabled canvas. When none matches, Find gives the
		// default tuple, whose press is null.
		var ui = buttons.Find(b => b.button.gameObject.name == label && b.button.enabled && (b.canvas == null || b.canvas.enabled));
		// Otherwise the label must have been drawn by GUI.Button in the last OnGUI pass;
		// GUI.clicked makes that call return true in the next frame.
		if (ui.press != null) ui.press();
		else if (GUI.drawn.Contains("[" + label + "]")) GUI.clicked = label;
		else Console.WriteLine("no button " + label + " can be clicked");
	}

	static void Hit(string name) {
		GameObject other = GameObject.scene.Find(g => g.name == name);
		// Goes over a copy of the component list, so a handler that adds or removes components
		// leaves the loop intact.
		if (player == null || other == null) Console.WriteLine("nothing named " + name + " to run into");
		else foreach (MonoBehaviour script in player.components.OfType<MonoBehaviour>().ToList())
			Call(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
	}

	/// <summary>
	/// Puts the ground checks one unit below and half a unit to each side. At (25, -9) they sit at
	/// (25.5, -10) and (24.5, -10), on Floor's top and past Ground's end at x = 20.
	/// </summary>
	static void Place(float x, float y) {
		MoveAndDeath move = player.GetComponent<MoveAndDeath>();
		player.GetComponent<Transform>().position = new Vector3(x, y, 0);
		move.GroundCheck1.position = new Vector3(x + 0.5f, y - 1, 0);
		move.GroundCheck2.position = new Vector3(x - 0.5f, y - 1, 0);
	}

	static void Frame() {
		if (firstFrame) Each("Start");
		firstFrame = false;
		Each("Update");
		GUI.drawn.Clear();
		Each("OnGUI");
		Input.down = null;
		GUI.clicked = null;
	}

	static void Each(string method) {
		foreach (MonoBehaviour script in All<MonoBehaviour>().ToList())
			if (script.enabled) Call(script, method);
	}

	static void Call(MonoBehaviour script, string method, params object[] args) {
		// Finds a public or private instance method by name and does nothing when there is none.
		// The args must match its parameters, or Invoke throws.
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
	}

	static IEnumerable<T> All<T>() {
		return GameObject.scene.SelectMany(g => g.components).OfType<T>();
	}

	static Button UI(string label, Canvas canvas, Action press) {
		Button button = new GameObject(label).AddComponent<Button>();
		buttons.Add((button, canvas, press));
		return button;
	}

	static void Load(int index) {
		foreach (MonoBehaviour script in All<MonoBehaviour>().ToList()) Call(script, "OnDestroy");
		GameObject.scene.Clear();
		buttons.Clear();
		player = null;
		firstFrame = true;
		Application.loadedLevel = index;
		Application.pending = null;
		if (index == 0) {
			GameObject menu = new GameObject("Main Menu");
			menu.AddComponent<NewGame>();
			MainMenuScript script = menu.AddComponent<MainMenuScript>();
			script.CreateNewUserMenu = new GameObject("CreateNewUserMenu").AddComponent<Canvas>();
			script.ExitMenu = new GameObject("ExitMenu").AddComponent<Canvas>();
			script.NewGamePress = UI("New Game", null, script.NewGameButtonPress);
			script.LoadGamePress = UI("Load Game", null, script.LoadGameButton);
			script.ExitPress = UI("Exit", null, script.ExitButtonPress);
			UI("Save", script.CreateNewUserMenu, script.SaveNewUser);
			UI("Cancel", script.CreateNewUserMenu, script.NoPress);
			UI("Yes", script.ExitMenu, script.ExitGame);
			UI("No", script.ExitMenu, script.NoPress);
		} else if (index == 1) {
			GameObject levels = new GameObject("Levels");
			levels.AddComponent<NewGame>();
			LevelsScript script = levels.AddComponent<LevelsScript>();
			script.butoon1 = UI("Level 1", null, script.OnClicklevelone);
			script.buton2 = UI("Level 2", null, script.onclickleveltwo);
			script.buton3 = UI("Level 3", null, script.onclicklevel3);
		} else {
			// The ground ends in a ledge at x = 20; the pit's floor lies at y = -10.
			new GameObject("Ground") { layer = 1, box = new Rect(-5, -1, 25, 1) };
			new GameObject("Floor") { layer = 2, box = new Rect(-5, -11, 50, 1) };
			// These pick-ups have no components; Hit finds them by name alone.
			foreach (string name in new[] { "Coin", "Coin (1)", "Coin (2)", "Winning Point" }) new GameObject(name);
			GameObject score = new GameObject("Score");
			score.AddComponent<Text>();
			score.AddComponent<Score>();
			player = new GameObject("Player");
			player.AddComponent<Transform>();
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<Animator>();
			player.AddComponent<AudioSource>();
			MoveAndDeath move = player.AddComponent<MoveAndDeath>();
			move.MoveSpeed = 5;
			move.Force = 10;
			move.GroundCheckRadius = 0.2f;
			move.GroundCheck1 = new GameObject("GroundCheck1").AddComponent<Transform>();
			move.GroundCheck2 = new GameObject("GroundCheck2").AddComponent<Transform>();
			// Bits 1 << 1 and 1 << 2 pick Ground's layer 1 and Floor's layer 2 in OverlapCircle's
			// test.
			move.WhatIsGround = new LayerMask { value = 1 << 1 };
			move.WhatIsFloor = new LayerMask { value = 1 << 2 };
			CoinPickUp coins = player.AddComponent<CoinPickUp>();
			coins.score = 1;
			coins.CoinPickUpSound = new AudioClip { name = "coin pick-up" };
			// Levels at 2 and 3 lead to the next Scenes entry, so Level 1 leads to "level 2"; the
			// last leads to the main menu.
			if (index < 4) player.AddComponent<WinningPoint1>().LevelToLoad = Scenes[index + 1];
			else player.AddComponent<WinningPoint>().LevelToLoad = "Main Menu";
			Place(0, 1);
		}
		// Runs Start and one Update before Print shows the scene.
		Frame();
	}

	static void Print() {
		Console.WriteLine("scene " + Scenes[Application.loadedLevel] + ", time " + Time.timeScale);
		if (buttons.Count > 0) Console.WriteLine("buttons: " + string.Join(", ", buttons.Select(b => b.button.gameObject.name + (b.button.enabled ? " on" : " off"))));
		foreach (Canvas canvas in All<Canvas>()) if (canvas.enabled) Console.WriteLine("canvas: " + canvas.gameObject.name);
		foreach (Text text in All<Text>()) Console.WriteLine("text: " + text.text);
		if (GUI.drawn.Count > 0) Console.WriteLine("gui: " + string.Join(" ", GUI.drawn));
		if (player == null) return;
		Vector3 p = player.GetComponent<Transform>().position;
		Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
		Console.WriteLine($"player at ({p.x}, {p.y}), velocity ({v.x}, {v.y})");
	}
}
