/*
 * Routes a back press by numeric id to a message. Id 41 goes to the grandparent. The other listed
 * ids go to home, and any unlisted id sends BCHomeOfCharacters.
 */
using UnityEngine;

public class BCBackButton : MonoBehaviour {

	public Transform home;

	public void TurnHome(int id)
	{
		switch (id) {
		case 41:
			transform.parent.parent.SendMessage("WarningClose");
			break;
		case 42:
			home.SendMessage("BCCloseCards");
			break;
		case 1:
			home.SendMessage("BCHomeOfMMode");
			break;
		default :
			home.SendMessage("BCHomeOfCharacters");
			break;
		case 91:
			home.SendMessage("WarningClose");
			break;
		case 92 :
			home.SendMessage("WarningClose");
			break;
		case 21:
			home.SendMessage("BCHomeOfCharacters");
			break;
		case 11 :
			home.SendMessage("ClearTeams");
			break;
		}
	}
}
