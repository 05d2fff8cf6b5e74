/*
 * Tracks the tagged vehicle nearest this object. Start collects every object tagged Vehicle once,
 * finds the GlobalControl control script and refreshes the choice every second.
 * RefreshNearestVehicle keeps the closest vehicle inside MinVehicleDistanceToSelect and toggles
 * the indicator, and SelecNearestVehicle hands that vehicle to the control script.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VehicleSelector : MonoBehaviour {

	public GameObject[] Vehicles = null;
	public GameObject NearestVehicle = null;
	public ControlScript control;
	public GameObject NearestVehicleSelector = null;
	public float MinVehicleDistanceToSelect=5;
	
	void Start () {
		
		Vehicles = GameObject.FindGameObjectsWithTag("Vehicle");
		// The refresh list is fixed here, so vehicles tagged later are never considered.
		InvokeRepeating ("RefreshNearestVehicle", 0, 1f);//1f is refresh time
		control=GameObject.Find ("GlobalControl").GetComponent<ControlScript>();		
	}

	public void SelecNearestVehicle ()  {		
		if (NearestVehicle != null) {
			control.SelectVehicleAtIndex( control.GetVehicleIndex ( NearestVehicle ) );
			GameObject.Find ( "GlobalControl" ).SendMessage( "SelectVehicleControls" );
		}
	}

	public void RefreshNearestVehicle ()  {			
		// Vehicles must hold at least one entry. The strict comparison below keeps the earliest
		// vehicle on ties.
		float mindist = Vector3.Distance ( Vehicles[ 0 ].transform.position, transform.position );
		int minIdx = 0;
		for ( int i = 1; i < Vehicles.Length; i++ ) {		
			float dist = Vector3.Distance ( Vehicles[ i ].transform.position, transform.position );
			if ( dist < mindist ) {
				mindist = dist;
				minIdx = i;
			}			
		}		
		// Too far counts as none: a nearest distance of 7 against the default limit of 5 clears
		// the selection.
		if ( mindist > MinVehicleDistanceToSelect ) {
			minIdx = -1;
		}
		
		if ( minIdx != -1 ) {
			
			NearestVehicle = Vehicles[ minIdx ];
			if ( NearestVehicleSelector != null )
				NearestVehicleSelector.SetActive( true );
		} else {
			NearestVehicle = null;
			if ( NearestVehicleSelector != null )
				NearestVehicleSelector.SetActive( false );
		}
	}
	
	public void Update () {
	}
}
