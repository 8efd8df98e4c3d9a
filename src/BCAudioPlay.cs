using UnityEngine;

public class BCAudioPlay : MonoBehaviour {

	public AudioSource bend;

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// Play is called every frame, which restarts the clip each frame while this is enabled.
		bend.Play ();
	}
}
