/*
 * Animation-event helpers: one disables this Animator, the other plays sfx's audio.
 */
using UnityEngine;

public class BCSFactor : MonoBehaviour {
	public AudioSource sfx;
	public void TheAnimDisable(){
		this.GetComponent<Animator>().enabled=false;
		}
	
	public void SetSfx(){
		sfx.audio.Play();
		
		}
}
