/*
 * Moves the runner between three lanes, left (-1), middle (0) and right (1), by playing
 * lane-change animations on this object's Animator and telling the runner under runmanager which
 * way it went. BCSetRunStart or RunAfterFall has to run first, since they cache the Animator and
 * the runner transform that BCSetHorizontal and BCLookSide use. Before each move BCLookSide
 * raycasts for objects tagged "hill" to block the move or flag hill ground, and BCSetHorizontal
 * sends that flag after each move that is not blocked.
 */
using UnityEngine;
using System.Collections;

public class BCHorizontalManager : MonoBehaviour {
	public Transform runmanager;
	public AudioSource swifx;
	private Transform bplayer;
	private Animator anim;
	/// <summary>
	/// Current lane, from -1 to 1; reset to 0 whenever a run starts.
	/// </summary>
	private int rowid;
	private int ishill;
	
	public void BCSetFreePos()
	{
		if(anim==null){anim=GetComponent<Animator>();}
		anim.Play("freepos");
	}
	
	public void BCSetRunStart()
	{
		if(anim==null){anim=GetComponent<Animator>();}
		rowid=0;
		anim.Play("runrun");
		
		if(bplayer==null){bplayer=runmanager.Find("runner");}
		bplayer.SendMessage("BCRunRun");
		
		int vals=(int)(PlayerPrefs.GetFloat("sfxvol")*100);
		// Scales the saved 0 to 1 volume to at most 0.3; the default 0.5 gives vals 50 and a
		// volume of 30*50/10000 = 0.15.
		swifx.audio.volume=(30*vals/10000f);
	}

    public void RunAfterFall()
    {
        if (anim == null) { anim = GetComponent<Animator>(); }
        rowid = 0;
        anim.Play("runrun");

        if (bplayer == null) { bplayer = runmanager.Find("runner"); }
        bplayer.SendMessage("RunAfterFall");

        int vals = (int)(PlayerPrefs.GetFloat("sfxvol") * 100);
        swifx.audio.volume = (30 * vals / 10000f);
    }
	
	public void BCCamAnimFall()
	{ anim.Play("flyfall"); }

	public void BCHorMiddle()
	{
		// Sends the opposite of the current lane, so lane 1 sends -1 and moves back to the middle;
		// the Animator is disabled one second later.
		if(rowid!=0)
		{BCSetHorizontal(-rowid);}
		StartCoroutine(BCEnteringNoG());
	}
	public System.Collections.IEnumerator BCEnteringNoG()
	{
		yield return new WaitForSeconds(1);

		GetComponent<Animator>().enabled=false;
	}
	
	public void BCSetHorizontal(int type)
	{
		int isSide=BCLookSide(type);
		
		// A hill beside the runner blocks the move, and BCSetSide is not sent.
		if(isSide>0){return;}
		
		// Only one-lane steps are handled; a move past the edge, such as 1 at lane 1, changes
		// nothing but still reports ishill.
		switch(rowid)
		{
		case -1:
			switch(type)
			{
			case 1:
				swifx.PlayOneShot(swifx.clip);
				anim.Play("leftcome");
				rowid=0;
				bplayer.SendMessage("BCGoSide",1);
				break;
			}
			break;
		case 0:
			switch(type)
			{
			case 1:
				swifx.PlayOneShot(swifx.clip);
				anim.Play("rightgo");
				rowid=1;
				bplayer.SendMessage("BCGoSide",1);
				break;
			case -1:
				swifx.PlayOneShot(swifx.clip);
				anim.Play("leftgo");
				rowid=-1;
				bplayer.SendMessage("BCGoSide",-1);
				break;
			}
			break;
		case 1:
			switch(type)
			{
			case -1:
				swifx.PlayOneShot(swifx.clip);
				anim.Play("rightcome");
				rowid=0;
				bplayer.SendMessage("BCGoSide",-1);
				break;
			}
			break;
		}
		bplayer.SendMessage("BCSetSide",ishill);
	}
	
	private int BCLookSide(int side)
	{
		int isSide=-1;
		// Reset on each call: the first downward ray sets 1 over a hill, and a second ray, shifted
		// by side*32 in world X toward the target lane, clears it again if it also hits a hill.
		ishill=0;
		RaycastHit hit;
		Vector3 origin=bplayer.position;
		origin+=new Vector3(0,8,32);
		Vector3 dir=transform.TransformDirection(Vector3.right);
		switch(side)
		{
		case -1:
			dir=transform.TransformDirection(Vector3.left);
		break;
		}
		if(Physics.Raycast(origin,dir, out hit, 24))
		{
			if(hit.transform.tag.Equals("hill"))
			{isSide=1;}
		}
		
		dir=transform.TransformDirection(Vector3.down);
		if(Physics.Raycast(origin,dir, out hit,64))
		{
			if(hit.transform.tag.Equals("hill"))
			{ishill=1;}
		}
		
		origin+=new Vector3(side*32,8,16);
		if(Physics.Raycast(origin,dir, out hit, 64))
		{
			Debug.DrawLine(origin,hit.point,Color.red);
			if(hit.transform.tag.Equals("hill"))
			{ishill=0;}
		}
		
		return isSide;
	}
}
