// The start: it does the host's part, building the game's scenes, running frames and handing on the player's taps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Scenes go in build order, so MainMenu, LevelSelection and GamePlay get indexes 0, 1 and 2
	/// for LoadLevel(int). MainMenu builds nothing.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", () => { });
		Engine.AddScene("LevelSelection", LevelSelection);
		Engine.AddScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before the position, so the position is then taken as a world position. An
	/// object made inactive is still listed by the engine, but Find and the frame loop skip it.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = position;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each call makes a new GameSounds object, and its clips carry only a name.
	/// </summary>
	static SoundController Sounds()
	{
		var sounds = Make("GameSounds").AddComponent<SoundController>();
		sounds.ButtonAudioClip = new AudioClip { name = "Button" };
		sounds.policeSirenAudioClip = new AudioClip { name = "Siren" };
		sounds.GateAudioClip = new AudioClip { name = "Gate" };
		return sounds;
	}

	static void LevelSelection()
	{
		// Each level's children are made as Lock, then Selected, which is the order Show reads
		// back with GetChild(0) and GetChild(1).
		var ui = Make("LevelSelection").AddComponent<SelectionUI>();
		ui.Levels = Enumerable.Range(0, 3).Select(i =>
		{
			var level = Make("Level" + i);
			Make("Lock", default, level);
			Make("Selected", default, level);
			return level;
		}).ToArray();
		ui.LockDialog = Make("LockDialog");
		ui.Loading = Make("Loading");
		ui.GameSounds = Sounds();
	}

	static void GamePlay()
	{
		var control = Make("GlobalControl").AddComponent<ControlScript>();
		var game = control.gameObject.AddComponent<GameController>();
		var camera = Make("Main Camera").AddComponent<Camera>();
		camera.gameObject.AddComponent<CameraScript>();
		// The HUD is built inactive.
		var hud = Make("HUD", default, null, false).AddComponent<HUDScript>();
		hud.SpeedText = hud.gameObject.AddComponent<Text>();
		control.mainCam = camera.transform;
		control.hud = hud.transform;
		control.title = Make("Title");
		control.SelectedVehicle = 0;
		control.spawnPointSet = new Vector3[3];
		control.spawnRotation = new Vector3[3];
		// The bus is vehicle 0 and stands at the origin facing +z. The bike stands 10 m to the
		// right, 2 m from the player at x 12.
		control.vehicles = new[] { Vehicle("Bus", new Vector3(0, 0, 0), true), Vehicle("Bike", new Vector3(10, 0, 0), false) };
		var player = Make("Player", new Vector3(12, 0, 0));
		player.tag = "Player";
		player.AddComponent<VehicleSelector>().NearestVehicleSelector = Make("Selector", new Vector3(12, 2, 0), player);
		game.NoOfPickPeoples = 2;
		game.NoOfDropPeoples = 2;
		game.DriveController = Make("DriveController");
		var upperMenu = Make("UpperMenuController");
		var sounds = Sounds();
		// Because the arrow is a child of the bus, it rides 5 m above the bus and LookAt turns it
		// from there.
		var arrow = Make("Arrow", new Vector3(0, 5, 0), control.vehicles[0]).AddComponent<ArrowController>();
		// The first stop picks passengers up and the second drops them. Both lie ahead of the bus
		// on +z, at 50 and 120.
		arrow.stationArr = new[] { Stop("Stop1", 50, true), Stop("Stop2", 120, false) };

		// A bus stop on the right of the road, with its passengers waiting beside it.
		Transform Stop(string name, float z, bool pick)
		{
			var stop = Make(name, new Vector3(0, 0, z));
			var trigger = stop.AddComponent<Collider>();
			trigger.isTrigger = true;
			// The box spans x −4 to 4, y −2 to 2 and z−10 to z+10. The bus drives along x 0, so it
			// is reported to OnTriggerStay once its centre is within 10 m of the stop along z.
			trigger.size = new Vector3(8, 4, 20);
			var parking = stop.AddComponent<ParkingController>();
			parking.controllerScript = control;
			parking.GameSounds = sounds;
			parking.MainCamera = camera;
			parking.gameController = game;
			parking.DriveController = game.DriveController;
			parking.UpperMenuController = upperMenu;
			parking.ArrowHandler = arrow;
			parking.isPickPeople = pick;
			parking.isDropPeople = !pick;
			parking.point = Make("Point", new Vector3(3, 0, z + 3), stop);
			parking.BusPosition1 = Make("BusPosition1", new Vector3(0, 0, z), stop).transform;
			parking.BusPosition2 = Make("BusPosition2", new Vector3(0, 0, z - 3), stop).transform;
			parking.Shade = Make("Shade", new Vector3(5, 0, z), stop);
			// Passengers stand at x 5 and 7 and walk to this spot at x 2, which is 3 m past the
			// stop's centre.
			var door = Make("Door", new Vector3(2, 0, z + 3), stop).transform;
			parking.People = new[] { 5, 7 }.Select(x =>
			{
				var passenger = Make("Passenger", new Vector3(x, 0, z), stop).AddComponent<MoveToBus>();
				passenger.BusDoor = door;
				return passenger.gameObject;
			}).ToArray();
			return stop.transform;
		}
	}

	// A vehicle with its rider and its door on the right; the bus also has a gate at the front and one at the back, each with a camera.
	static GameObject Vehicle(string name, Vector3 position, bool bus)
	{
		var vehicle = Make(name, position);
		vehicle.tag = "Vehicle";
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<Collider>().size = new Vector3(3, 3, 10);
		var parent = vehicle.AddComponent<VehicleParent>();
		// The door is made first and the rider second, so they are children 0 and 1 of the
		// vehicle. Show-free code such as the tests relies on that order.
		parent.CharacterDoorEnterLeaveTransform = Make("Door", position + new Vector3(2, 0, 3), vehicle).transform;
		vehicle.AddComponent<BikeSelecter>().BikeCharacter = Make("Rider", position, vehicle, false);
		if (bus)
		{
			// The gates sit 1.5 m to the right, 3 m ahead of and behind the centre.
			parent.Gate1 = Make("Gate1", position + new Vector3(1.5f, 0, 3), vehicle);
			parent.Gate2 = Make("Gate2", position + new Vector3(1.5f, 0, -3), vehicle);
			// The gate cameras start inactive. Show names one only while it is active.
			parent.Gate1Camera = Make("Gate1Camera", position + new Vector3(6, 3, 3), vehicle, false);
			parent.Gate2Camera = Make("Gate2Camera", position + new Vector3(6, 3, -3), vehicle, false);
		}
		return vehicle;
	}

	/// <summary>
	/// One line of what the screen shows.
	/// </summary>
	public static string Show()
	{
		if (Application.loadedLevelName == "LevelSelection")
		{
			var ui = GameObject.Find("LevelSelection").GetComponent<SelectionUI>();
			// A level reads as locked while its Lock child is active, and as selected while its
			// Selected child is active.
			return string.Join(" | ", ui.Levels.Select(l => l.name + (l.transform.GetChild(0).gameObject.activeSelf ? " locked" : " open") + (l.transform.GetChild(1).gameObject.activeSelf ? " selected" : "")))
				+ " | lock dialog " + Shown(ui.LockDialog) + " | loading " + Shown(ui.Loading);
		}
		// Any other scene is shown by its name alone.
		if (Application.loadedLevelName != "GamePlay") return Application.loadedLevelName;
		var control = GameObject.Find("GlobalControl").GetComponent<ControlScript>();
		var game = control.Controller;
		var vehicle = control.newVehicle;
		// Find sees only active objects. So when the main camera is disabled, this names the first
		// active gate camera, or nothing if neither is active.
		var camera = control.mainCam.GetComponent<Camera>().enabled ? "Main Camera" : new[] { "Gate1Camera", "Gate2Camera" }.FirstOrDefault(c => GameObject.Find(c));
		var arrow = GameObject.Find("Arrow").GetComponent<ArrowController>();
		// The speed shown is the size of the velocity, so it has no sign when backing up. F1 with
		// the invariant culture prints, for example, 2.0.
		return vehicle.name + " at " + vehicle.transform.position + " speed " + vehicle.rigidbody.velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture)
			+ " | HUD " + control.hud.GetComponent<Text>().text + " | camera " + camera
			+ " | picked " + game.CurrentPickPeople + "/" + game.NoOfPickPeoples + " dropped " + game.CurrentDropPeople + "/" + game.NoOfDropPeoples
			+ " | arrow to " + arrow.stationArr[arrow.stationNo].name;
	}

	/// <summary>
	/// activeSelf ignores whether the parents are active.
	/// </summary>
	static string Shown(GameObject g) => g.activeSelf ? "shown" : "hidden";

	/// <summary>
	/// Runs the frames of that many seconds.
	/// </summary>
	public static void Run(float seconds)
	{
		// Half a step is taken off so that rounding in the float sum can't add a frame. One second
		// gives 50 frames and 0.02 gives one, while anything under 0.01 gives none.
		for (var t = 0f; t < seconds - Engine.Step / 2; t += Engine.Step) Engine.Frame();
	}
}

public static class Program
{
	public static void Main()
	{
		// Scenes are registered before any load, because LoadLevel only accepts names in the list.
		Scenes.Register();
		Application.LoadLevel("LevelSelection");
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Empty entries are removed, so repeated spaces don't shift the words.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length == 0) continue;
				// A command with no second word throws IndexOutOfRangeException, which the catch
				// below prints before the loop goes on.
				if (words[0] == "load") Application.LoadLevel(words[1]);
				else if (words[0] == "press") Engine.Press(words[1]);
				else if (words[0] == "wait")
				{
					// Seconds are read with a dot as the decimal point whatever the system
					// culture. One line of state is printed after the frames.
					Scenes.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					Console.WriteLine(Scenes.Show());
				}
				else if (GameObject.Find(words[0]) is GameObject target) target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
				else Console.WriteLine("No active object named " + words[0]);
			}
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
		}
	}
}
