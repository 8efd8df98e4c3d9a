/*
 * On animation end, tells "activities" GiftGone, then removes its own Animator and the "copy"
 * child.
 */
using UnityEngine;

public class EventGift : MonoBehaviour {
	public void AnimEnd(){
		transform.root.Find("activities").SendMessage("GiftGone");
		Destroy(this.GetComponent<Animator>());
		Destroy(transform.Find("copy").gameObject);

		}
	
}
