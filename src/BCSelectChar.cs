/*
 * Shows the child char<id> and hides the one shown before; picking a child that is already visible
 * does nothing.
 */
using UnityEngine;

public class BCSelectChar : MonoBehaviour {
	int selectedId;

    public void BCCharSelect(int id) {
		Transform cChar = transform.Find("char"+id);
		if (!cChar.gameObject.activeSelf) {
			transform.Find("char"+selectedId).gameObject.SetActive(false);
			selectedId = id;
			transform.Find("char"+selectedId).gameObject.SetActive(true);
		}
	}
}
