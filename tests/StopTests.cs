/*
 * Drives the bus through the gameplay scene's stops and checks camera switching, passenger pick-up
 * and drop-off, arrow guidance, level unlocking and nearest-vehicle selection. The statically
 * imported Game supplies control, bus and Speed. The bus is moved by setting its position, and
 * then Scenes.Run advances time. Stops are taken from the arrow's stationArr, so index 0 is the
 * first stop and index 1 is the second.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StopTests
{
	static GameController game => Game.Get<GameController>("GlobalControl");
	static GameObject Stop(int n) => Game.Get<ArrowController>("Arrow").stationArr[n].gameObject;
	/// <summary>
	/// Tests whether the arrow's forward axis aims at the stop: the dot product equals |way|·cos θ,
	/// so the check needs cos θ &gt; 0.999, which is about 2.6° or less.
	/// </summary>
	static bool Points(ArrowController arrow, GameObject stop)
	{
		var way = stop.transform.position - arrow.transform.position;
		return Vector3.Dot(arrow.transform.forward, way) > 0.999f * way.magnitude;
	}

	[Fact]
	public void TheBusStoppedAtStop1TakesItsPassengersAboardAndTheArrowMovesOn()
	{
		Game.Load("GamePlay");
		Scenes.Run(1.1f);
		var stop = Stop(0).GetComponent<ParkingController>();
		control.RaceClick(1);
		Scenes.Run(0.5f);
		// z = 56 puts the bus in the first stop's zone, but the main camera stays on until the
		// handbrake is pulled.
		bus.transform.position = new Vector3(0, 0, 56);
		Scenes.Run(0.1f);
		Assert.True(stop.MainCamera.enabled);

		// The handbrake starts the stop: cameras switch, the bus snaps to BusPosition2, and the
		// drive controls hide.
		control.HandBreakEB(true);
		Scenes.Run(0.04f);
		Assert.False(stop.MainCamera.enabled);
		Assert.True(stop.G2Camera.activeSelf);
		Assert.Equal(stop.BusPosition2.position, bus.transform.position);
		Assert.False(game.DriveController.activeSelf);
		Scenes.Run(0.5f);
		Assert.Equal(0, Speed());
		Assert.True(Points(stop.ArrowHandler, Stop(0)));

		// Three seconds are enough for every passenger to board, which brings the pick count to 2.
		Scenes.Run(3);
		Assert.All(stop.People, p => Assert.False(p.activeSelf));
		Assert.Equal(2, game.CurrentPickPeople);
		// One more second ends the stop, restores the cameras and drive controls, and turns the
		// arrow to the second stop.
		Scenes.Run(1);
		Assert.False(stop.gameObject.activeSelf);
		Assert.True(stop.MainCamera.enabled);
		Assert.False(stop.G2Camera.activeSelf);
		Assert.True(game.DriveController.activeSelf);
		Assert.True(Points(stop.ArrowHandler, Stop(1)));
		control.RaceClick(1);
		Scenes.Run(0.5f);
		Assert.True(Speed() > 0);
	}

	[Fact]
	public void AtStop2ThePassengersGetOffAndTheCountStopsAtItsGoal()
	{
		Game.Load("GamePlay");
		Scenes.Run(1.1f);
		var stop = Stop(1).GetComponent<ParkingController>();
		Assert.All(stop.People, p => Assert.False(p.activeSelf));
		// Starting at 1 means a single drop-off reaches the goal of 2 checked below.
		game.CurrentDropPeople = 1;
		// z = 115 is inside the second stop's zone; here no handbrake is pulled, and the bus is
		// placed at BusPosition1 under G1Camera.
		bus.transform.position = new Vector3(0, 0, 115);
		Scenes.Run(0.04f);
		Assert.True(stop.G1Camera.activeSelf);
		Assert.Equal(stop.BusPosition1.position, bus.transform.position);
		// Passengers start grouped within 0.1 of the bus door, before they leave.
		var door = stop.People[0].GetComponent<MoveToBus>().BusDoor.position;
		Assert.All(stop.People, p => Assert.True(Vector3.Distance(door, p.transform.position) < 0.1f));

		Scenes.Run(3);
		Assert.All(stop.People, p => Assert.True(p.activeSelf && p.GetComponent<MoveToBus>().isPoliceOutBus));
		Assert.Equal(2, game.CurrentDropPeople);
		Scenes.Run(1);
		Assert.Equal(1, stop.ArrowHandler.stationNo);
	}

	[Fact]
	public void MeetingBothGoalsOpensTheNextLevel()
	{
		Game.Load("LevelSelection");
		Scenes.Run(0.02f);
		Game.Get<SelectionUI>("LevelSelection").NextClick();
		// Meeting only the pick goal leaves level 1 locked when the selection screen reloads.
		game.CurrentPickPeople = 2;
		Scenes.Run(0.02f);
		Game.Load("LevelSelection", false);
		Scenes.Run(0.02f);
		Assert.True(GameObject.Find("Level1").transform.GetChild(0).gameObject.activeSelf);

		Game.Get<SelectionUI>("LevelSelection").NextClick();
		(game.CurrentPickPeople, game.CurrentDropPeople) = (2, 2);
		Scenes.Run(0.02f);
		Assert.Equal(2, GameConstants.LevelLockFrom);
		Game.Load("LevelSelection", false);
		Scenes.Run(0.02f);
		Assert.False(GameObject.Find("Level1").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(GameObject.Find("Level2").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void ThePlayerSelectsTheNearestVehicleOnlyWithinRange()
	{
		Game.Load("GamePlay");
		Scenes.Run(0.04f);
		var selector = Game.Get<VehicleSelector>("Player");
		Assert.True(selector.NearestVehicleSelector.activeSelf);
		game.DriveController.SetActive(false);
		// Called by message while the player stands next to the bike, the selection picks the
		// bike, points the camera at it and turns the drive controls back on.
		selector.gameObject.SendMessage("SelecNearestVehicle");
		Assert.Same(GameObject.Find("Bike"), control.newVehicle);
		Assert.Same(GameObject.Find("Bike").transform, ControlScript.camScript.target);
		Assert.True(game.DriveController.activeSelf);

		// At x = 100 the player is out of range, so after one second the selector prompt is
		// hidden.
		selector.transform.position = new Vector3(100, 0, 0);
		Scenes.Run(1);
		Assert.False(selector.NearestVehicleSelector.activeSelf);
		control.SelectVehicleAtIndex(0);
		// Out of range, a direct call leaves the vehicle chosen by index 0, the bus, as
		// newVehicle.
		selector.SelecNearestVehicle();
		Assert.Same(bus, control.newVehicle);
	}
}
