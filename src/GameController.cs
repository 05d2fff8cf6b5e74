using System;
using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour
{
	public int NoOfPickPeoples;
	public int CurrentPickPeople;
	public int NoOfDropPeoples;
	public int CurrentDropPeople;
	public bool isLevelComplete;
	public GameObject DriveController;

	void Update (){
		if(!isLevelComplete && CurrentPickPeople>=NoOfPickPeoples && CurrentDropPeople>=NoOfDropPeoples){
			isLevelComplete=true;
			Debug.Log("Level "+GameConstants.LevelNo+" complete");
			// Levels from levelLockFrom on are locked, so this opens the next one.
			if(GameConstants.LevelNo<GameConstants.TotalLevel && PlayerPrefs.GetInt("levelLockFrom")<GameConstants.LevelNo+2){
				PlayerPrefs.SetInt("levelLockFrom",GameConstants.LevelNo+2);
				GameConstants.LevelLockFrom=GameConstants.LevelNo+2;
			}
		}
	}

	/// <summary>
	/// Sent by VehicleSelector once a vehicle is selected.
	/// </summary>
	public void SelectVehicleControls (){
		DriveController.SetActive(true);
	}
}
