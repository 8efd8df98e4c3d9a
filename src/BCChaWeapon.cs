/*
 * Handles a character's weapon objects, particle effects and visibility in response to messages,
 * and forwards several of them to its body child, its parent or its root. The weapons are hidden
 * for set-up, fusion and disabling, and shown again when fusion or enabling follows.
 * BCSetCRenderer caches the surface renderer before it starts the blink coroutine that toggles it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Character weapons.
/// </summary>
public class BCChaWeapon : MonoBehaviour {
	/// <summary>
	/// The weapons.
	/// </summary>
	public Transform[] weapons;
	/// <summary>
	/// The sofiso.
	/// </summary>
	public ParticleSystem sofiso;
	/// <summary>
	/// The electric.
	/// </summary>
	public ParticleSystem electric;
	/// <summary>
	/// The crender.
	/// </summary>
	SkinnedMeshRenderer crender;

	/// <summary>
	/// Sets the weapon.
	/// </summary>
	public void BCSetWeapon()
	{
		for (int i =0;i< weapons.Length;i++) {
			weapons[i].gameObject.SetActive(false);
		}
		// The body child gets the sofiso effect by message, so it needs a BCSetSofiso receiver.
		transform.Find ("body").SendMessage ("BCSetSofiso", sofiso);
	}

	public void BCOpenElectric()
	{
		electric.Play();
	}

	public void BCEnableWeapons()
	{
		for (int i =0;i< weapons.Length;i++) {
			weapons[i].gameObject.SetActive(true);
		}
	}

	public void BCDisEnableWeapons()
	{
		for (int i =0;i< weapons.Length;i++) {
			weapons[i].gameObject.SetActive(false);
		}
		transform.Find ("body").SendMessage ("BCDifAnim");
	}

	public void BCSetCRenderer()
	{
		crender = transform.Find ("surface").GetComponent<SkinnedMeshRenderer> ();
		StartCoroutine (BCGoonAnim ());
	}

	private IEnumerator BCGoonAnim()
	{
		// Twelve off/on cycles of 0.07 s each make the surface blink for about 1.68 s while the
		// body child stays hidden.
		int loop = 0;
		transform.Find ("body").gameObject.SetActive (false);
		while (loop < 12) {
			crender.enabled = false;
			yield return new WaitForSeconds (0.07f);
			crender.enabled = true;
			yield return new WaitForSeconds (0.07f);
			loop++;
		}
		// cofgiy is sent BCHaveGround only after the blink ends. BCCenterOfGravity uses that
		// message to clear isNoAny, so a later fall is reported again.
		transform.parent.parent.Find ("cofgiy").SendMessage ("BCHaveGround");
		transform.Find ("body").gameObject.SetActive (true);
	}

	public void BCSetDailyGoals()
	{
		transform.Find ("body").SendMessage("RunStart");
	}

	public void BCFuuse()
	{
		for (int i =0;i< weapons.Length;i++) {
			weapons[i].gameObject.SetActive(false);
		}
		GetComponent<Animator> ().SetTrigger ("Fuuse");
	}

	/// <summary>
	/// Ends the fusion begun by BCFuuse: the weapons come back and the parent goes on with
	/// BCGoonTurn.
	/// </summary>
	public void Fusinoued()
	{
		for (int i =0;i< weapons.Length;i++) {
			weapons[i].gameObject.SetActive(true);
		}
		transform.parent.SendMessage ("BCGoonTurn");
	}

	public void BCOpenMove()
	{
		transform.Find ("shadow").gameObject.SetActive (false);
		int tutype = PlayerPrefs.GetInt ("tutype");
		// tutype reads 0 until it is saved. Below 5, the root's gravity tutorial starts after half
		// a second; from 5 on, the parent gets BCOpenMove.
		if (tutype < 5) {
			StartCoroutine (BCOpenGT());
		}
		else
			transform.parent.SendMessage ("BCOpenMove");
	}



	private IEnumerator BCOpenGT()
	{
		yield return new WaitForSeconds (0.5f);
		transform.root.SendMessage ("BCSetGravityTurorial");
	}
	
	public void BCShowShadow()
	{
		transform.Find ("shadow").gameObject.SetActive (true);
	}

	public void EndGravityTutorial()
	{
		GetComponent<Animator> ().enabled = true;
	}
}
