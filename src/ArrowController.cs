using System;
using UnityEngine;

[System.Serializable]
public class ArrowController : MonoBehaviour
{
	public Transform[] stationArr;//the stops, in order
	public int stationNo;

	void Start (){
		ResetArrow();
	}

	void Update (){
		ResetArrow();
	}

	/// <summary>
	/// Turns the arrow to the current station.
	/// </summary>
	public void ResetArrow (){
		transform.LookAt(stationArr[stationNo]);
	}
}
