/*
 * Runs the level selection screen. In each Levels entry, child 0 is a lock marker and child 1 is
 * the selection highlight. Start stores the level count and restores the saved selection and
 * unlock point from PlayerPrefs, locking every level from LevelLockFrom onward. Button handlers
 * select a level or show the lock dialog, and then load the gameplay or menu scene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SelectionUI : MonoBehaviour {

	public GameObject[] Levels;
	public GameObject LockDialog;//lock and unlock dialog
	public bool isSelectedHoverChange;
	public SoundController GameSounds;
	public GameObject  Loading; // for loading purpose
	
	
	void Start () {

		// The stored total is the highest index, so 6 level entries give 5.
		GameConstants.TotalLevel=Levels.Length-1; //set total level in GameConstants
		Debug.Log("GameConstants.TotalLevel "+ GameConstants.LevelNo + " to "+GameConstants.TotalLevel );
		Loading.SetActive(false);//hide loading object
		LockDialog.SetActive(false);//hide lock dialog
		LockedLevels();//SHOW LOCKED LEVEL
	}

	void  LockedLevels ()  {		
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
		GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		// PlayerPrefs.GetInt gives 0 for a missing key, so on a first run the value becomes 1 and
		// only level index 0 is unlocked.
		if(PlayerPrefs.GetInt("levelLockFrom")==0)
		{PlayerPrefs.SetInt("levelLockFrom",1);
		GameConstants.LevelLockFrom = PlayerPrefs.GetInt("levelLockFrom");
		}
		for(int i=0;i<Levels.Length;i++) {
			if(i>=GameConstants.LevelLockFrom)
				Levels[i].transform.GetChild(0).gameObject.SetActive(true);//lock object
			else Levels[i].transform.GetChild(0).gameObject.SetActive(false);//lock object
			if(i==GameConstants.LevelNo)Levels[i].transform.GetChild(1).gameObject.SetActive(true);
			else Levels[i].transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	public void LevelBPressed ( int LNo  )  {		
		GameSounds.ButtonAudioSource.Play();		
		// Pressing a locked level keeps the current highlights, because other highlights are
		// cleared only when the pressed level is unlocked.
		if(Levels[LNo].transform.GetChild(0).gameObject.activeSelf)isSelectedHoverChange=true;
		else isSelectedHoverChange=false;
		for(int i=0;i<Levels.Length;i++) {
			if(i==LNo){				
				if(Levels[i].transform.GetChild(0).gameObject.activeSelf)LockDialog.SetActive(true);//for lock level dialog
				else{
					Levels[i].transform.GetChild(1).gameObject.SetActive(true);
					// The selection is saved so that LockedLevels highlights it again on the next
					// visit to this screen.
					PlayerPrefs.SetInt("levelNo",LNo);//store last selected level
					GameConstants.LevelNo=PlayerPrefs.GetInt("levelNo");
				}				
			}else {
				if(!isSelectedHoverChange)Levels[i].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
		Debug.Log("selectedlevelNo "+GameConstants.LevelNo);
	}

	public void OkUnlockDialog ()  {		
		GameSounds.ButtonAudioSource.Play();
		LockDialog.SetActive(false);
	}

	public void NextClick(){
		Loading.SetActive(true); 
		GameSounds.ButtonAudioSource.Play();
		Application.LoadLevel("GamePlay");
	}

	public void HomeClick(){
		Loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play();
		Application.LoadLevel("MainMenu");
	}
}
