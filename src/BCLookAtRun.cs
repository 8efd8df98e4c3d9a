/*
 * Every frame, rotates this object to face rusher's current position.
 */
using UnityEngine;

public class BCLookAtRun : MonoBehaviour {
public Transform rusher;

	void Update () {
		this.transform.LookAt(rusher.position);
		}

	
 
}
