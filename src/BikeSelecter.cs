/*
 * Toggles the assigned BikeCharacter object: DidSelected activates it if one is set, DidUnSelected
 * deactivates it; Start and Update are empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class BikeSelecter : MonoBehaviour
{
	public GameObject BikeCharacter;
	public virtual void  Start (){
	}
	public virtual void  DidSelected (){
		if (BikeCharacter != null)
			BikeCharacter.SetActive(true);
		}
	public virtual void  DidUnSelected (){
		BikeCharacter.SetActive(false);
		}
	public virtual void  Update (){
	}
	}
