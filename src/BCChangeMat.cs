/*
 * Swaps in the nosh material on screens below a fixed pixel count.
 */
using UnityEngine;

public class BCChangeMat : MonoBehaviour {

	public Material nosh;

	void Awake()
	{
		if (Screen.width * Screen.height < 1310720) {
			renderer.material = nosh;
				}
	}

}
