/*
 * At Start it builds a new AudioSource on this object for each assigned clip through
 * GameConstants.CreateAudioSource, replacing whatever source the field held. A field whose clip is
 * left empty keeps its inspector value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoundController : MonoBehaviour
{
		
	public AudioSource ButtonAudioSource;
	public AudioClip ButtonAudioClip;
	public AudioSource policeSirenAudioSource;
	public AudioClip policeSirenAudioClip;
	public AudioSource GateAudioSource;
	public AudioClip GateAudioClip;
	public AudioSource HornAudioSource;
	public AudioClip HornAudioClip;
	
	void  Start (){						
		if ( ButtonAudioClip ){			
			ButtonAudioSource=GameConstants.CreateAudioSource( ButtonAudioClip, this.gameObject );
		}
		if ( policeSirenAudioClip ){			
			policeSirenAudioSource=GameConstants.CreateAudioSource( policeSirenAudioClip, this.gameObject );
			// The siren is the only source changed after creation: it plays quieter and loops
			// until stopped.
			policeSirenAudioSource.volume = 0.3f;			
			policeSirenAudioSource.loop=true;			
		}
		if (GateAudioClip)	{			
			GateAudioSource=GameConstants.CreateAudioSource( GateAudioClip,this.gameObject );
		}
		if ( HornAudioClip ){			
			HornAudioSource=GameConstants.CreateAudioSource( HornAudioClip,this.gameObject );
		}
	}
}
