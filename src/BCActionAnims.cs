using UnityEngine;

public class BCActionAnims : MonoBehaviour {

	Animator anim;
	int animmood;

	void Awake()
	{
		// The Animator is read from the parent, so this object must be a child of the animated
		// object.
		anim = transform.parent.GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		// The placeholder runner that this object starts under is replaced by the chosen character.
		if (anim == null) anim = transform.parent.GetComponent<Animator> ();
		AnimatorStateInfo animationState = anim.GetCurrentAnimatorStateInfo(0);
		// Each message fires once, in order: first "wakeuprun", then "pass"; the state never goes
		// back.
		if (animmood == 0 && animationState.IsName("wakeuprun")) {
			transform.root.SendMessage("BCWakeUped");
			animmood = 1;
		}
		else if (animmood == 1 && animationState.IsName("pass")) {
			transform.root.SendMessage("BCSetRunScene");
			animmood = 2;
		}
	}
}
