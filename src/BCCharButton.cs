/*
 * PressedCharDown enables and plays this button's animator. BCSendMessage then disables it, asks
 * home for the characters screen and plays the main canvas transitions.
 */
using UnityEngine;

public class BCCharButton : MonoBehaviour {

	public Transform home;
	public Canvas main;

	void BCSendMessage()
	{
		GetComponent<Animator> ().enabled = false;
		home.SendMessage ("BCChracacters");
		main.GetComponent<Animator> ().Play ("cselect");
		main.transform.Find ("arrower").GetComponent<Animator> ().Play ("ofusion");
	}

	public void PressedCharDown()
	{
		GetComponent<Animator> ().enabled = true;
		GetComponent<Animator>().Play("charas");
	}

}
