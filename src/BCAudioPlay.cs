using UnityEngine;

public class BCAudioPlay : MonoBehaviour {

	public AudioSource bend;

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
		// The clip is started again once it has ended, while this is enabled.
		if (!bend.isPlaying)
			bend.Play ();
	}
}
