/*
 * The input methods only store the latest values. FixedUpdate reads them each step: it takes the
 * speed along the facing, then applies boost, gas, brake and hand brake in that order, turns, and
 * writes the velocity straight along the new facing. Any sideways or vertical motion is dropped.
 */
using System;
using UnityEngine;

/// <summary>
/// Drives the vehicle's Rigidbody from the on-screen controls that ControlScript forwards.
/// </summary>
[System.Serializable]
public class VehicleParent : MonoBehaviour
{
	public bool autoShift;
	public int boostType;
	public float boostBurnRate=1;
	public float boostPower=1;
	public float boostLeft=5;
	public float acceleration=4;//metres a second, each second
	public float topSpeed=20;
	public float turnRate=45;//degrees a second
	public Transform CharacterDoorEnterLeaveTransform;
	public GameObject Gate1;
	public GameObject Gate2;
	public GameObject Gate1Camera;
	public GameObject Gate2Camera;
	private float gasInput;
	private float brakeInput;
	private float verticalInput;
	private float steerInput;
	private float handBrakeInput;
	private bool handBrakeButton;
	private bool boost;

	public void RaceController ( float v ){ gasInput=v; }
	public void BreaknReverseController ( float v ){ brakeInput=v; }
	public void VerticalInputControl ( float v ){ verticalInput=v; }
	public void StreeingControl ( float v ){ steerInput=v; }
	public void HandBreakEbrakeInput ( float v ){ handBrakeInput=v; }
	public void HandBreakEbrakeButton ( bool v ){ handBrakeButton=v; }
	/// <summary>
	/// The Down and Up variants act only on true, so a false leaves the state as it was. Releasing
	/// needs HandBreakEbrakeButton(false) or boostButtonUpPress(true).
	/// </summary>
	public void HandBreakEbrakeButtonDown ( bool v ){ if(v)handBrakeButton=true; }
	public void boostButtonPress ( bool v ){ boost=v; }
	public void boostButtonDownPress ( bool v ){ if(v)boost=true; }
	public void boostButtonUpPress ( bool v ){ if(v)boost=false; }

	void FixedUpdate (){
		Rigidbody body=GetComponent<Rigidbody>();
		float speed=Vector3.Dot(body.velocity,transform.forward);
		float accel=acceleration;
		// With boostPower 1, acceleration doubles to 8. boostLeft drains by boostBurnRate a
		// second, so 0.5 left at rate 1 lasts 0.5 s.
		if(boost && boostLeft>0){
			accel+=acceleration*boostPower;
			boostLeft=Mathf.Max(0,boostLeft-boostBurnRate*Time.deltaTime);
		}
		// The vertical input counts as gas when positive and as brake when negative.
		float gas=Mathf.Max(gasInput,verticalInput);
		float brake=Mathf.Max(brakeInput,-verticalInput);
		if(gas>0)speed=Mathf.Min(topSpeed,speed+accel*gas*Time.deltaTime);
		// The brake stops the vehicle first, then backs it up.
		if(brake>0)speed=Mathf.Max(speed>0 ? 0 : -topSpeed,speed-accel*brake*Time.deltaTime);
		// The hand brake is applied last, so it overrides gas and brake.
		if(handBrakeInput>0 || handBrakeButton)speed=0;
		// Backing up turns the other way.
		if(speed!=0)transform.rotation=transform.rotation*Quaternion.Euler(0,steerInput*turnRate*Time.deltaTime*(speed>0 ? 1 : -1),0);
		body.velocity=transform.forward*speed;
	}
}
