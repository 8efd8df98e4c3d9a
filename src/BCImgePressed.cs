/*
 * Image event handlers: some send BCCopy to head (handled by BCCopyGone) and BCCloseCards to fuhe,
 * others toggle this Animator or report head's name as CheckedCosted.
 */
using UnityEngine;

public class BCImgePressed : MonoBehaviour {
	public Transform head;
	public Transform fuhe;

public void FImgeDown(){
		head.SendMessage("BCCopy");
		fuhe.SendMessage("BCCloseCards");
	}
public void ImgeUp(){
	this.GetComponent<Animator>().enabled=false;
	// Disables the Animator first, then sends head's name to head's grandparent.
	head.parent.parent.SendMessage("CheckedCosted",head.name);
	}
public void ImgeDown(){
	this.GetComponent<Animator>().enabled=true;

	}
public void YesSure(){
head.SendMessage("BCCopy");

	}
}
