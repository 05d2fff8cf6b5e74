using System;
using UnityEngine;

[System.Serializable]
public class CameraScript : MonoBehaviour
{
	public Transform target;
	public float distance=10;
	public float height=4;

	/// <summary>
	/// Places the camera behind and above the target, looking at it.
	/// </summary>
	public virtual void Start (){
		transform.position=target.position-target.forward*distance+Vector3.up*height;
		transform.LookAt(target);
	}

	void LateUpdate (){
		Start();
	}
}
