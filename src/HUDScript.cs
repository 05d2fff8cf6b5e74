/*
 * Writes the target Rigidbody's speed, rounded, to SpeedText each frame, in km/h or mph as
 * ControlScript.metricUnits says.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HUDScript : MonoBehaviour
{
	public Transform target;
	public Text SpeedText;
	private Rigidbody body;

	public virtual void Start (){
		body=target.GetComponent<Rigidbody>();
	}

	void Update (){
		// Velocity is in metres a second.
		float speed=body.velocity.magnitude;
		// For example, 4 m/s gives 14.4, which is shown as 14 km/h.
		if(ControlScript.metricUnits)SpeedText.text=Mathf.Round(speed*3.6f)+" km/h";
		else SpeedText.text=Mathf.Round(speed*2.237f)+" mph";
	}
}
