/*
 * Runs one vehicle stop zone. One second after Start it reads the vehicle and its gates from
 * controllerScript and shows or hides the waiting people. When the vehicle sits almost still
 * inside the trigger, it brakes, snaps the vehicle to the bus position for the gate nearer the
 * point, switches to that gate camera and tells each person to board or leave. FixedUpdate then
 * polls the people until all report done and updates the pick or drop totals. A second later it
 * restores driving, turns this stop off and moves the arrow on.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ParkingController : MonoBehaviour
{
	
	[HideInInspector]
	public GameObject Bus;
	public bool  isReachedAtStop;		
	public ControlScript controllerScript;
	public GameObject[] People ;	
	public SoundController GameSounds;
	public Camera MainCamera;
	public GameObject Shade;

	[HideInInspector]
	public GameObject G1Camera;
	[HideInInspector]
	public GameObject G2Camera;
	[HideInInspector]
	public GameObject G1;
	[HideInInspector]
	public GameObject G2;
	
	public bool  isCheckingStart;
	public GameObject point;
	public bool  isPickPeople = true;//check for logic
	public bool  isDropPeople;//check for logic
	public GameController gameController;
	public GameObject UpperMenuController;
	public GameObject DriveController;
	public ArrowController ArrowHandler;
	public Transform BusPosition1,BusPosition2;
	
	void  Start (){		
		
		// Reads of controllerScript are put off one second past Start, and until then Bus, G1 and
		// G2 stay unset while OnTriggerStay reads them.
		Invoke("InitValues", 1f);
	}

	void  InitValues (){		
		DriveController.SetActive(true);
		UpperMenuController.SetActive(true);
		Bus = controllerScript.newVehicle;
		G1Camera = controllerScript.newVehicleScript.Gate1Camera;
		G2Camera = controllerScript.newVehicleScript.Gate2Camera;
		G1 = controllerScript.newVehicleScript.Gate1;
		G2 = controllerScript.newVehicleScript.Gate2;
		// Drop stops start with the people hidden because ManageDropPeople shows them on arrival;
		// pick stops show them waiting from the start.
		for(int i=0;i<People.Length;i++){
			if(isDropPeople)People[i].SetActive(false);
			else People[i].SetActive(true);
		}
	}

	void  OnTriggerStay ( Collider other  ){		
		// This is the speed along the vehicle's forward axis. The window [-0.1, 0.1) counts as
		// stopped, so 0.05 passes and 0.3 or -0.2 does not, and isReachedAtStop keeps this block
		// to one run per arrival.
		float back =Vector3.Dot(Bus.rigidbody.velocity,Bus.transform.forward);		
		if ( back < 0.1f && back >= -0.1f && !isReachedAtStop ){				
			controllerScript.HandBreakDownEI( 1);
			controllerScript.HandBreakEB(true);
			isReachedAtStop=true;
			controllerScript.RaceClick(0f);						
			controllerScript.BreaknReverseClick(0f);
			var closeToRight=Vector3.Distance(point.transform.position,G1.transform.position);
			var closeToLeft=Vector3.Distance(point.transform.position,G2.transform.position);
			GameSounds.GateAudioSource.Play();
			// The gate nearer the point picks both the camera and the snap pose; equal distances
			// go to G2 and BusPosition2.
			if(closeToRight < closeToLeft){
				Debug.Log("right ");	
				MainCamera.enabled=false;
				G1Camera.SetActive(true);			
				Bus.transform.position=BusPosition1.position;
				Bus.transform.rotation=BusPosition1.rotation;
			}else{
				Debug.Log("Wrong ");
				MainCamera.enabled=false;
				G2Camera.SetActive(true);
				Bus.transform.position=BusPosition2.position;
				Bus.transform.rotation=BusPosition2.rotation;
			}

			
			
			// Both handlers run if both flags are set, and each sets isCheckingStart, which makes
			// FixedUpdate start polling.
			if(isPickPeople)ManagePickPeople();
			if(isDropPeople)ManageDropPeople();
			Shade.SetActive(false);
			// The collider is removed after one second, so this zone cannot fire the stop sequence
			// again.
			Destroy(GetComponent<Collider>(),1f);
			DriveController.SetActive(false);
			UpperMenuController.SetActive(false); 
		}
	}

	void  FixedUpdate (){		
		if (isCheckingStart && isPickPeople)PickPeopleChecking( );		
		if (isCheckingStart && isDropPeople)DropPeopleChecking( );
	}

	void  ManagePickPeople (){ 		
		isCheckingStart=true;
		for( var i=0;i<People.Length;i++){			
			MoveToBus temp=People[i].GetComponent<MoveToBus>();			
			temp.isBusReachedAtPoint=true;
		}		
	}

	void  PickPeopleChecking (){		
		// The count is rebuilt on every poll, and the finish is scheduled only when it reaches
		// People.Length. With 3 people and 2 on board nothing happens; clearing isCheckingStart
		// stops further polls, so EveryBodyFinish is invoked once.
		int count=0;
		for( var i=0;i<People.Length;i++){			
			MoveToBus temp=People[i].GetComponent<MoveToBus>();
			if(temp.isPoliceInBus)				
			{
				count++;
				Debug.Log("count "+count+"People.Length "+People.Length);
				if(count==People.Length){
					isCheckingStart=false;
					gameController.CurrentPickPeople=gameController.CurrentPickPeople+People.Length;
					// The running total is capped at the target, so 8 plus 4 with a target of 10
					// stores 10.
					if(gameController.CurrentPickPeople>=gameController.NoOfPickPeoples)gameController.CurrentPickPeople=gameController.NoOfPickPeoples;
					Invoke("EveryBodyFinish",1f);
				}
			}
		}		
	}

	void  EveryBodyFinish (){		
		Debug.Log("EveryBody up ....");
		MainCamera.enabled=true;
		G1Camera.SetActive(false);
		G2Camera.SetActive(false);
		controllerScript.HandBreakDownEI(  0 );
		controllerScript.HandBreakEB( false );
		// Turning off this object ends the stop; the lines below still run in this same call.
		gameObject.SetActive(false);
		isCheckingStart=false;
		isReachedAtStop=false;
		DriveController.SetActive(true);
		UpperMenuController.SetActive(true); 
		ArrowHandler.stationNo+=1;
		// stationNo is clamped to the last array index, so with 5 stations it stops at 4.
		if(ArrowHandler.stationNo>=(ArrowHandler.stationArr.Length-1))ArrowHandler.stationNo=ArrowHandler.stationArr.Length-1;
		ArrowHandler.ResetArrow();
	}


	void  ManageDropPeople (){ 		
		isCheckingStart=true;
		for( var i=0;i<People.Length;i++){
			People[i].SetActive(true);			
			MoveToBus temp=People[i].GetComponent<MoveToBus>();
			// Each person is put back to their start position before the drop-off flag lets them
			// move.
			temp.ResetPosition();		
			temp.isBusStopAtPoint=true;
		}						
	}

	void  DropPeopleChecking (){		
		int count=0;
		for( var i=0;i<People.Length;i++){
			MoveToBus temp=People[i].GetComponent<MoveToBus>();
			if(temp.isPoliceOutBus)
			{
				count++;
				Debug.Log("count "+count+"People.Length "+People.Length);
				if(count==People.Length){
					isCheckingStart=false;
					gameController.CurrentDropPeople=gameController.CurrentDropPeople+People.Length;
					// Same cap as the pick total, so drops never exceed NoOfDropPeoples.
					if(gameController.CurrentDropPeople>=gameController.NoOfDropPeoples)gameController.CurrentDropPeople=gameController.NoOfDropPeoples;
					Invoke("EveryBodyFinish",1f);
				}
			}
		}		
	}
}
