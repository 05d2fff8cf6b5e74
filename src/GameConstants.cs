using System;
using UnityEngine;

/// <summary>
/// Values that the scenes share, and the sound source helper.
/// </summary>
public class GameConstants
{
	public static int LevelNo;
	public static int TotalLevel;
	public static int LevelLockFrom;

	/// <summary>
	/// Adds a source for clip to go; it does not play yet.
	/// </summary>
	public static AudioSource CreateAudioSource ( AudioClip clip, GameObject go ){
		AudioSource source=go.AddComponent<AudioSource>();
		source.clip=clip;
		return source;
	}
}
