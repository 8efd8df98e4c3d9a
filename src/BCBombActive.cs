/*
 * Moves this object along its local forward axis at 512 units per second.
 */
using UnityEngine;

public class BCBombActive : MonoBehaviour {

	void Update()
	{
		transform.Translate (Vector3.forward * Time.deltaTime * 512f);
	}


}
