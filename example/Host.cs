// The start: plays the host's part for the game's scripts. It builds each scene's objects (scenes are
// engine assets, so they are made here, with blank textures for the art), reads commands from
// standard input, runs frames and prints what the game does.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Order is the build list: Start loads index 0, the main menu, and Build counts levels from
	/// LevelA's index, so LevelA-E are kind 0, LevelF-J kind 1 and LevelK-O kind 2.
	/// </summary>
	public static readonly string[] Scenes = { "mainMenu", "levelSelection", "instructionScreen", "Loading",
		"LevelA", "LevelB", "LevelC", "LevelD", "LevelE", "LevelF", "LevelG", "LevelH",
		"LevelI", "LevelJ", "LevelK", "LevelL", "LevelM", "LevelN", "LevelO" };

	public static void Main()
	{
		Run(Console.In, Console.Out);
	}

	/// <summary>
	/// Each input line is one command. A failing command prints one "error" line with the inner
	/// exception's message, since scripts run through reflection and their exceptions arrive
	/// wrapped. Reading goes on until input ends or the game quits.
	/// </summary>
	public static void Run(TextReader input, TextWriter output)
	{
		Start(output);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			try { Exec(line); }
			catch (Exception e) { output.WriteLine("error " + (e.InnerException ?? e).Message); }
		}
	}

	/// <summary>Starts the engine at the main menu.</summary>
	public static void Start(TextWriter output)
	{
		Engine.Reset();
		Engine.output = output;
		Engine.build = Build;
		Application.levels = Scenes;
		// LoadLevel only marks the menu pending; Load then builds it at once, so the first command
		// already finds its objects.
		Application.LoadLevel(0);
		Engine.Load();
	}

	public static void Exec(string line)
	{
		string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (t.Length == 0) return;
		// last(i) is the i-th token from the end, read as a number: for "move car 0 0.5 20",
		// last(3), last(2) and last(1) give 0, 0.5 and 20.
		Func<int, float> last = i => float.Parse(t[t.Length - i], CultureInfo.InvariantCulture);
		// named(tail) joins the tokens between the command and its last tail numbers, so names may
		// hold spaces: "pad Gas Pad 1" with tail 1 finds "Gas Pad".
		Func<int, GameObject> named = tail => Find(string.Join(" ", t.Skip(1).Take(t.Length - 1 - tail)));
		switch (t[0])
		{
			case "frames":
				for (int i = 0; i < (int)last(1) && !Engine.quit; i++) Engine.Frame();
				break;
			case "click":
				// The numbers are x then y in screen pixels from the top left; Frame clears the
				// click, so it lasts for this one frame only.
				Engine.click = new Vector3(last(2), last(1), 0);
				Engine.Frame();
				break;
			case "key":
				Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), t[1]));
				Engine.Frame();
				break;
			// tilt, pad, axis, button, move, velocity, rpm and screen run no frame: what they set
			// takes effect at the next command that runs one.
			case "tilt": Input.acceleration.x = last(1); break;
			case "pad": named(1).GetComponent<Joystick>().tapCount = (int)last(1); break;
			case "axis": Input.axes[t[1]] = last(1); break;
			case "button":
				if (last(1) != 0) Input.buttons.Add(t[1]);
				else Input.buttons.Remove(t[1]);
				break;
			case "move": named(3).transform.position = new Vector3(last(3), last(2), last(1)); break;
			case "velocity": named(3).rigidbody.velocity = new Vector3(last(3), last(2), last(1)); break;
			case "rpm": named(1).GetComponent<WheelCollider>().rpm = last(1); break;
			case "hit":
				// Both sides get OnCollisionEnter, with the other as the collision's object,
				// before the frame runs.
				GameObject a = Find(t[1]), b = Find(t[2]);
				a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
				b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
				Engine.Frame();
				break;
			case "screen":
				Screen.width = (int)last(2);
				Screen.height = (int)last(1);
				break;
			case "show": Show(named(0)); break;
			case "gui": foreach (string d in GUI.drawn) Engine.Print(d); break;
			default: Engine.Print("unknown command " + t[0]); break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		// Throwing here turns an unknown name into an error line instead of a null reference
		// later.
		if (g == null) throw new ArgumentException("no object " + name);
		return g;
	}

	/// <summary>Prints the object's position and the public fields of its components.</summary>
	static void Show(GameObject g)
	{
		Transform p = g.transform.parent;
		Engine.Print(g.name + " at " + g.transform.position + " rotation " + g.transform.rotation + " parent " + (p ? p.name : "none"));
		// The Transform is left out because the line above prints it, and so are fields declared
		// on Component itself, such as gameObject.
		foreach (Component c in g.components.Where(c => !(c is Transform)))
			foreach (var f in c.GetType().GetFields().Where(f => f.DeclaringType != typeof(Component)))
				Engine.Print("  " + c.GetType().Name + "." + f.Name + " " + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture));
	}

	static void Build(string scene)
	{
		if (scene == "mainMenu") Menu(typeof(MainMenuScript), "play help store more", Menu4());
		if (scene == "levelSelection") Menu(typeof(LevelSelection), "A B C D E F G H I J K L M N O back", Grid());
		if (scene == "instructionScreen") Menu(typeof(InstructionScript), "back instructions", new Rect(0, 0, 250, 80), new Rect(0, 0, 1180, 250));
		if (scene == "Loading") Menu(typeof(LoadingScript), "");
		// This is the position relative to LevelA: menus give negative values (mainMenu gives -4)
		// and LevelG gives 6, so its kind is 6 / 5 = 1.
		int level = Array.IndexOf(Scenes, scene) - Array.IndexOf(Scenes, "LevelA");
		if (level >= 0) Level(level / 5);
	}

	static Rect[] Menu4()
	{
		return Enumerable.Repeat(new Rect(0, 0, 250, 80), 4).ToArray();
	}

	static Rect[] Grid()
	{
		// Fifteen 90x90 tiles and one 250x80 rect, one for each of the sixteen texture names Build
		// passes.
		return Enumerable.Repeat(new Rect(0, 0, 90, 90), 15).Concat(new[] { new Rect(0, 0, 250, 80) }).ToArray();
	}

	/// <summary>A menu object: its script, background GUITexture, button textures and rects.</summary>
	static void Menu(Type script, string textures, params Rect[] rects)
	{
		var g = new GameObject("menu");
		// The script is added first. Set then fills fields by name and passes over those a script
		// lacks, so one builder serves all four menu scripts.
		Component s = g.AddComponent(script);
		Set(s, "mainGUI", g.AddComponent<GUITexture>());
		Set(s, "rects", rects);
		Set(s, "texMains", textures.Split(' ').Select(n => (Texture)Blank(n)).ToArray());
		Set(s, "hideSkin", new GUISkin());
		Set(s, "defaultSkin", new GUISkin());
		Set(s, "testStyle", (GUIStyle)"hidden");
	}

	static void Set(object o, string field, object value)
	{
		var f = o.GetType().GetField(field);
		if (f != null) f.SetValue(o, value);
	}

	static Texture2D Blank(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	static GameObject Make(string name, string tag, float x, float y, float z, Transform parent = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		// Position is set before the parent, and the parent setter keeps world position, so every
		// coordinate given to Make is a world one.
		g.transform.parent = parent;
		return g;
	}

	static void Box(GameObject g, float x, float y, float z)
	{
		g.AddComponent<Collider>().size = new Vector3(x, y, z);
	}

	/// <summary>Kind 0: the car alone (LevelA-E); 1: with a trailer (F-J); 2: with a trailer and two garages (K-O).
	/// The car starts at the origin facing +z; its spot is 20 m ahead, the trailer's just behind it.</summary>
	static void Level(int kind)
	{
		var gameObj = Make("game", "game", 0, 0, 0);
		game gs = gameObj.AddComponent<game>();
		gs.timeLeft = 60;
		gs.timerDelay = 2;
		gs.skin = new GUISkin();
		foreach (string t in new[] { "play", "more", "main", "next", "retry" }) Set(gs, t + "Texture", Blank(t));
		gs.connectedTex = Blank("connected");
		gs.disConnectedTex = Blank("disconnected");

		var car = Make("car", "car", 0, 0.5f, 0);
		car.AddComponent<Rigidbody>();
		Car c = car.AddComponent<Car>();
		c.maxAngle = 30;
		c.maxTorque = 5000;
		c.brakeTorque = 500;
		c.turnSpeed = 40;
		foreach (string w in new[] { "frontLeft", "frontRight", "backLeft", "backRight" })
		{
			// Left wheels sit at x -1 and front ones at z 1.5, so backRight lands at (1, 0.4,
			// -1.5).
			float x = w.EndsWith("Left") ? -1 : 1, z = w.StartsWith("front") ? 1.5f : -1.5f;
			WheelCollider wc = Make(w, null, x, 0.4f, z, car.transform).AddComponent<WheelCollider>();
			wc.radius = 0.4f;
			wc.suspensionDistance = 0.2f;
			Set(c, w, wc);
			Make(w + "Wheel", null, x, 0.4f, z).AddComponent<Wheel>().wCollider = wc;
		}
		Make("hook", "hook", 0, 0.5f, -2.5f, car.transform);
		// The four sensors sit at the car's corners: i 0 and 1 at z 2, i 2 and 3 at z -2, with
		// even i on the left at x -0.9.
		for (int i = 0; i < 4; i++) Make("carsensor", "carsensor", i % 2 == 0 ? -0.9f : 0.9f, 0.5f, i < 2 ? 2 : -2, car.transform);
		foreach (string pad in new[] { "Gas Pad", "Brake Pad", "Connect Pad" }) Make(pad, null, 0, 0, 0).AddComponent<Joystick>();
		c.joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
		Box(Make("ground", null, 0, -0.5f, 0), 200, 1, 200);
		Make("cone", "cone", 5, 0.5f, 5);
		Make("FPS", null, -10, 1, 0).AddComponent<FPSInputController>();

		// The 3x2x5 box centred at z 20 spans z 17.5 to 22.5, so a car at z 20 has its sensors, at
		// z 18 and 22, inside.
		var carSpot = Make(kind == 2 ? "car garage" : "car spot", null, 0, 0.5f, 20);
		Box(carSpot, 3, 2, 5);
		if (kind == 2) carSpot.AddComponent<Garage>().parkCar = true;
		else carSpot.AddComponent<CarParkingSpot>();
		if (kind == 0) return;

		var trailer = Make("trailer", "trailer", 0, 0.5f, -7);
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Guide>().connectSpeed = 2;
		trailer.AddComponent<Trailer>();
		// Sensor 4 sits at the trailer's centre, z -7; the rest are at its corners, z -5 and -9, x
		// ±0.9.
		for (int i = 0; i < 5; i++) Make("sensor", "sensor", i == 4 ? 0 : i % 2 == 0 ? -0.9f : 0.9f, 0.5f, i == 4 ? -7 : i < 2 ? -5 : -9, trailer.transform);
		var crate = Make("crate", "crate", 0, 1.5f, -7, trailer.transform);
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Cargo>();
		// Its box spans z 15 to 20, so a trailer at 17.5 has its sensors, at 15.5 to 19.5, inside.
		var trailerSpot = Make(kind == 2 ? "trailer garage" : "trailer spot", null, 0, 0.5f, 17.5f);
		Box(trailerSpot, 3, 2, 5);
		if (kind == 2)
		{
			trailerSpot.AddComponent<Garage>().parkTrailer = true;
			Make("garage", "garadge", 0, 1, 25);
		}
		else trailerSpot.AddComponent<parkingspot>();
	}
}
