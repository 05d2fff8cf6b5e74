using System;
using UnityEngine;

/// <summary>
/// A passenger at a bus stop: walks to the bus door and aboard, or from the door back to where it stood.
/// </summary>
[System.Serializable]
public class MoveToBus : MonoBehaviour
{
	public bool isBusReachedAtPoint;
	public bool isPoliceInBus;
	public bool isBusStopAtPoint;
	public bool isPoliceOutBus;
	public Transform BusDoor;//the spot by the bus door at this stop
	public float speed=2;
	private Vector3 startPosition;

	void Start (){
		startPosition=transform.position;
	}

	void Update (){
		if(isBusReachedAtPoint && !isPoliceInBus && WalkTo(BusDoor.position)){
			isPoliceInBus=true;
			gameObject.SetActive(false);//aboard
		}
		if(isBusStopAtPoint && !isPoliceOutBus && WalkTo(startPosition))isPoliceOutBus=true;
	}

	bool WalkTo ( Vector3 spot ){
		transform.position=Vector3.MoveTowards(transform.position,spot,speed*Time.deltaTime);
		return Vector3.Distance(transform.position,spot)<0.01f;
	}

	public void ResetPosition (){
		transform.position=BusDoor.position;
		isPoliceOutBus=false;
	}
}
