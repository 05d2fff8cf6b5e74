/*
 * Drives the GamePlay scene frame by frame through ControlScript's click methods and checks the
 * bus's signed forward speed, steering, hand brakes, boost, HUD, camera and restart. Each test
 * reloads the scene through Game.Load, which clears saves and resets LevelNo and the time scale.
 * The expected speeds follow from acceleration 4 m/s² over 0.02 s frames with no drag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class DrivingTests
{

	[Fact]
	public void StartingGamePlaySelectsTheVehicleAndRaisesItsBoostToTheFloors()
	{
		Game.Load("GamePlay");
		GameConstants.LevelNo = 1;
		control.spawnPointSet[1] = new Vector3(1, 2, 3);
		control.boostTypeNum = 2;
		var vehicle = bus.GetComponent<VehicleParent>();
		(vehicle.boostBurnRate, vehicle.boostPower) = (2, 1.5f);
		Scenes.Run(0.04f);

		Assert.Equal(("Accel", "Restart"), (ControlScript.accelAxisStatic, ControlScript.restartButtonStatic));
		Assert.Equal(new Vector3(1, 2, 3), ControlScript.spawnPoint);
		Assert.Same(bus, control.newVehicle);
		Assert.Same(bus.transform, ControlScript.camScript.target);
		Assert.True(control.hud.gameObject.activeSelf);
		Assert.Equal("0 mph", control.hud.GetComponent<Text>().text);
		Assert.False(control.title.activeSelf);
		Assert.True(bus.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal((2, true, 5f, 1.5f), (vehicle.boostType, vehicle.autoShift, vehicle.boostBurnRate, vehicle.boostPower));
	}

	[Fact]
	public void PedalsSpeedUpBrakeAndBackUpWhileTheHudAndCameraFollow()
	{
		Game.Load("GamePlay");
		control.useMetricUnits = true;
		// One frame runs each script's Start before the clicks arrive.
		Scenes.Run(0.02f);
		control.RaceClick(1);
		Scenes.Run(1);
		// 50 frames × 0.02 s × 4 gives 4 m/s, and 4 × 3.6 = 14.4 shows as 14 km/h.
		Assert.Equal(4, Speed(), 2);
		Assert.Equal("14 km/h", control.hud.GetComponent<Text>().text);
		Assert.True(ControlScript.cam.position.z < bus.transform.position.z);

		control.RaceClick(0);
		Scenes.Run(1);
		// Nothing slows the bus without input, so the speed holds.
		Assert.Equal(4, Speed(), 2);
		control.BreaknReverseClick(1);
		Scenes.Run(0.5f);
		// Braking for 0.5 s takes 4 − 2 = 2. One more second stops the bus at 0 and then backs it
		// up to −2.
		Assert.Equal(2, Speed(), 2);
		Scenes.Run(1);
		Assert.Equal(-2, Speed(), 2);

		control.BreaknReverseClick(0);
		control.ArrowVerticalClick(1);
		Scenes.Run(1);
		// From −2, a second of vertical 1 adds 4, giving 2.
		Assert.Equal(2, Speed(), 2);
		control.ArrowVerticalClick(-1);
		Scenes.Run(0.5f);
		// Vertical −1 brakes, taking 2 down to 0 in 0.5 s and holding at the floor of 0.
		Assert.Equal(0, Speed(), 2);
	}

	[Fact]
	public void SteeringTurnsTheOtherWayWhenBackingUp()
	{
		Game.Load("GamePlay");
		Scenes.Run(0.02f);
		control.ArrowSteeringClick(1);
		Scenes.Run(0.5f);
		// A standing bus doesn't turn.
		Assert.Equal(0, bus.transform.forward.x, 3);

		control.RaceClick(1);
		Scenes.Run(0.5f);
		var right = bus.transform.forward.x;
		Assert.True(right > 0.1f);
		control.RaceClick(0);
		control.HandBreakEB(true);
		Scenes.Run(0.02f);
		control.HandBreakEB(false);
		control.BreaknReverseClick(1);
		Scenes.Run(0.5f);
		Assert.True(Speed() < 0);
		// Reversing turns the other way, so forward.x falls.
		Assert.True(bus.transform.forward.x < right - 0.1f);
	}

	[Fact]
	public void EachHandBrakeHoldsTheVehicle()
	{
		Game.Load("GamePlay");
		Scenes.Run(0.02f);
		control.RaceClick(1);
		control.HandBreakDownEI(1);
		Scenes.Run(0.5f);
		Assert.Equal(0, Speed());
		control.HandBreakDownEI(0);
		control.HandBreakEBD(true);
		Scenes.Run(0.5f);
		Assert.Equal(0, Speed());
		control.HandBreakEB(false);
		Scenes.Run(0.5f);
		// The button that HandBreakEBD set is cleared here, so 0.5 s of gas gives 2.
		Assert.Equal(2, Speed(), 2);
	}

	[Fact]
	public void BoostAddsPowerUntilItRunsOutOrIsReleased()
	{
		Game.Load("GamePlay");
		Scenes.Run(0.02f);
		var vehicle = bus.GetComponent<VehicleParent>();
		vehicle.boostLeft = 0.5f;
		control.RaceClick(1);
		control.BBDPress(true);
		Scenes.Run(1);
		// At rate 1, 0.5 of boost lasts 25 frames at 8 m/s², giving 4. A further 0.5 s at 4 m/s²
		// adds 2.
		Assert.Equal(0, vehicle.boostLeft);
		Assert.Equal(6, Speed(), 2);

		vehicle.boostLeft = 5;
		control.BBUPress(true);
		Scenes.Run(0.5f);
		// Boost is released, so 0.5 s at 4 m/s² takes 6 to 8.
		Assert.Equal(8, Speed(), 2);
		control.BBPress(true);
		Scenes.Run(0.5f);
		Assert.Equal(12, Speed(), 2);
		// Boosted, 0.5 s at 8 m/s² adds 4, and the boost falls from 5 to 4.5.
		Assert.Equal(4.5f, vehicle.boostLeft, 2);
	}

	[Fact]
	public void FrameDeltaIgnoresTimeScaleAndRestartLoadsTheSceneAgainAtFullSpeed()
	{
		Game.Load("GamePlay");
		Time.timeScale = 0.5f;
		Scenes.Run(0.02f);
		// At scale 0.5, deltaTime is 0.01 and unscaledDeltaTime 0.02, matching these values in
		// milliseconds.
		Assert.Equal((10f, 20f), (ControlScript.delta, ControlScript.frameDelta));

		var before = GameObject.Find("GlobalControl");
		// The button is down during the next frame. The reload happens when that frame ends, so
		// GlobalControl is a new object.
		Engine.Press("Restart");
		Scenes.Run(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(before, GameObject.Find("GlobalControl"));
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void LeavingTheVehiclePutsThePlayerAtItsDoor()
	{
		Game.Load("GamePlay");
		Scenes.Run(0.02f);
		control.SetCharacterPositionOutsideSelectedVehicle();
		Assert.False(bus.transform.GetChild(1).gameObject.activeSelf);
		// Child 0 is the door and child 1 the rider.
		Assert.Equal(bus.transform.GetChild(0).position, GameObject.Find("Player").transform.position);
	}
}
