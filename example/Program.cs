/*
 * Reads commands from standard input one line at a time and turns each into input state held by
 * the Input stub, into frames run by Engine, or into printed output. Start must run before any
 * command: it registers a builder for each scene, resets input and runs one frame, and the menu is
 * built at the end of that frame. The builders give objects the names and parents that Find and
 * FindChild look up later, so the names here and the names in the scripts and tests have to match.
 * After each "run", PrintState lists the player, every enemy, every laser and both end texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// The host's part: builds the scenes that a Unity project keeps as scene files, delivers input from
// commands, runs frames and prints what happens.
public static class Program {
	/// <summary>
	/// Keys from "press" commands wait here until the next Frame moves them into Input.keysDown.
	/// </summary>
	static List<string> pressed = new List<string>();

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("commands: press KEY | axis NAME VALUE | mouse X Y | click | run N | gizmos");
			}
		}
	}

	// Registers the scenes and loads the menu, with no input held.
	public static void Start() {
		// Makes float.Parse accept "0.5", and makes numbers joined into strings print with a dot,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.scenes["Menu"] = BuildMenu;
		Application.scenes["Level01"] = () => BuildLevel(1);
		Application.scenes["Level02"] = () => BuildLevel(-1);
		Input.axes.Clear();
		Input.mousePosition = new Vector3(400, 300, 0);
		pressed.Clear();
		Application.LoadLevel("Menu");
		// LoadLevel only records the name, so the menu exists once this frame ends, but no Start
		// has run on it yet.
		Frame();
	}

	public static void Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line gives null here, which falls to default and prints the usage line.
		switch (words.FirstOrDefault()) {
		case "press":
			pressed.Add(words[1]);
			break;
		case "axis":
			Input.axes[words[1]] = float.Parse(words[2]);
			break;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			break;
		case "click":
			Engine.click = true;
			break;
		case "run":
			// A count of zero or less runs no frame but still prints the state.
			for (int i = int.Parse(words[1]); i > 0; i--)
				Frame();
			PrintState();
			break;
		case "gizmos":
			Engine.DrawGizmos();
			break;
		default:
			throw new FormatException();
		}
	}

	// A pressed key goes down in the next frame and up in the one after.
	static void Frame() {
		// For example, "press e" then "run 3" gives: frame 1 with e down, frame 2 with e up, frame
		// 3 with neither.
		Input.keysUp = Input.keysDown;
		Input.keysDown = new HashSet<string>(pressed);
		pressed.Clear();
		Engine.Frame();
	}

	static void PrintState() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		GameObject player = GameObject.Find("Player");
		if (!player)
			Console.WriteLine("player gone");
		foreach (PlayerScript p in Object.FindObjectsOfType<PlayerScript>())
			Console.WriteLine("player " + p.transform.position + " type " + p.shipType);
		foreach (EnemyScript e in Object.FindObjectsOfType<EnemyScript>()) {
			// Assumes every enemy has a ShipTypeSwitcher child, as Enemy builds it.
			ShipTypeSwitcherScript switcher = e.transform.FindChild("ShipTypeSwitcher").GetComponent<ShipTypeSwitcherScript>();
			Console.WriteLine(e.name + " " + e.transform.position + " type " + switcher.GetShipType() + " speed " + e.GetComponent<WaypointWalkerScript>().movementSpeed);
		}
		foreach (LaserScript l in Object.FindObjectsOfType<LaserScript>())
			Console.WriteLine("laser hits " + l.laserHitPoint);
		Transform ui = GameObject.Find("UI Root").transform;
		// Shown or hidden is the text's own active flag, not whether its parent is active.
		Console.WriteLine("TextLost " + (ui.FindChild("TextLost").gameObject.activeSelf ? "shown" : "hidden") + ", TextWon " + (ui.FindChild("TextWon").gameObject.activeSelf ? "shown" : "hidden"));
	}

	/// <summary>
	/// A null parent makes a root object, and x and y are relative to the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	// What GameControllerScript looks up in every scene.
	static void BuildController() {
		Make("GameController", null, 0, 0).AddComponent<GameControllerScript>();
		Transform ui = Make("UI Root", null, 0, 0).transform;
		Make("TextLost", ui, 0, 0);
		Make("TextWon", ui, 0, 0);
	}

	static void BuildMenu() {
		BuildController();
		Make("Player", null, 0, 0);
		Make("Menu", null, 0, 0).AddComponent<MenuController>();
	}

	/// <summary>
	/// Returns the same object so calls can chain; a trigger circle receives OnTriggerEnter2D
	/// instead of OnCollisionEnter2D.
	/// </summary>
	static GameObject Circle(GameObject o, float radius, bool isTrigger = false) {
		Collider2D c = o.AddComponent<Collider2D>();
		c.radius = radius;
		c.isTrigger = isTrigger;
		return o;
	}

	static void ShipTypes(Transform parent, int defaultShipType) {
		GameObject switcher = Make("ShipTypeSwitcher", parent, 0, 0);
		switcher.AddComponent<ShipTypeSwitcherScript>().defaultShipType = defaultShipType;
		foreach (string name in new[] { "ShipTypeOne", "ShipTypeTwo", "ShipTypeThree" })
			Make(name, switcher.transform, 0, 0).AddComponent<ShipTypeScript>();
	}

	// The enemy's speed starts as its ship type's.
	static void Enemy(string name, Transform enemies, int shipType, float x, float y, params Vector3[] waypoints) {
		GameObject enemy = Make(name, enemies, x, y);
		Circle(enemy, 0.5f).tag = "Enemy";
		enemy.AddComponent<EnemyScript>();
		WaypointWalkerScript walker = enemy.AddComponent<WaypointWalkerScript>();
		// Patrol, with type 2, starts with speed 2, and Guard starts with speed 1.
		walker.movementSpeed = shipType;
		// Waypoints are root objects, so they stay put while the enemy moves; Guard passes none
		// and gets an empty array.
		walker.waypoints = waypoints.Select(p => Make("Waypoint", null, p.x, p.y).AddComponent<Waypoint>()).ToArray();
		ShipTypes(enemy.transform, shipType);
	}

	// Level02 is Level01 mirrored: m is -1.
	static void BuildLevel(float m) {
		BuildController();
		// At the origin, this camera maps the screen point (400, 300) to the world point (0, 0).
		Camera camera = Make("Main Camera", null, 0, 0).AddComponent<Camera>();
		Transform enemies = Make("_enemies", null, 0, 0).transform;

		GameObject player = Make("Player", null, 0, -3);
		Circle(player, 0.5f).tag = "Player";
		player.AddComponent<PlayerScript>().camera = camera;
		GameObject orientation = Make("Orientation", player.transform, 0, 0);
		orientation.AddComponent<ViewCone>().enemies = enemies;
		orientation.AddComponent<LineRenderer>();
		ShipTypes(orientation.transform, 0);

		// Patrol starts on its first waypoint and loops through (3m, -4), (6m, -4) and (6m, -1).
		Enemy("Patrol", enemies, 2, 3 * m, -4, new Vector3(3 * m, -4, 0), new Vector3(6 * m, -4, 0), new Vector3(6 * m, -1, 0));
		Enemy("Guard", enemies, 1, 0, 4);
		// This circle lies on the straight line from the player's start (0, -3) to Guard at (0,
		// 4).
		Circle(Make("Wall", null, 0, 1.5f), 1);

		Transform laser = Make("Laser", null, -5 * m, -4).transform;
		laser.gameObject.AddComponent<LaserScript>();
		Make("LaserBeam", laser, 0, 0).AddComponent<LineRenderer>();
		foreach (string name in new[] { "LaserBeamPoint", "LaserEmitter", "LaserPlayerCollider" })
			Make(name, laser, 0, 0);
		// The laser and LaserWall share x, and the wall's near edge at y 3 is 7 units above the
		// laser's y of -4.
		Circle(Make("LaserWall", null, -5 * m, 4), 1);

		Circle(Make("Finish", null, -3 * m, 3), 0.5f, true).AddComponent<FinishScript>();
	}
}
