/*
 * Drives the tutorial run. Each frame the object moves forward at speed and casts a ray ahead of
 * the runner. A tagged hit starts ASlower, which brings speed to 0 and then waits for the one
 * swipe or key matching that obstacle. BCSetMove sends the move to the "hhor" or "hver" child and
 * restores speed. BCSetAll must run first to find the children, and BCTakeUi must supply tui
 * before any hit or move. Hitting "endof" slows the run to a stop and loads scene 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BCTutorialMover : MonoBehaviour {
	Transform vchild;
	Transform hchild;
	
	Transform ihero;
	Transform refhit;
	/// <summary>
	/// Units per second along local forward. 440 while running, stepped down by the coroutines.
	/// </summary>
	int speed;
	/// <summary>
	/// 1 while running and scanning, 0 while waiting for input. In that state raycast hits are
	/// ignored and touches are read.
	/// </summary>
	int sceneid;
	int gamestatus;
	int swipId;
	int touchId;
	/// <summary>
	/// The one direction now accepted: 1 right/D, 2 left/A, 3 up/W, 4 down/S, 0 none.
	/// </summary>
	int sideId;
	/// <summary>
	/// Kind of the last obstacle. Tags 5, 6, 8 and 64 check it so the same kind cannot trigger
	/// twice in a row.
	/// </summary>
	int objId;
	/// <summary>
	/// Ray length: 200, raised to 360 by a "dst" hit until a "redcop" hit sets it back.
	/// </summary>
	int objDis;
	/// <summary>
	/// 1 while a bomb has been sent BCStopBomb 1 and is waiting for the move that resumes it.
	/// </summary>
	int bmbst;
	Transform tui;
	public void BCSetAll(){
		vchild=this.transform.Find("hver");
		hchild=vchild.Find("hhor");
		ihero=hchild.Find("head").Find("runmanager").Find("runner");
		this.transform.tag="0";
		BCSetRun();
		
	}
	void BCSetRun(){
		hchild.SendMessage("BCSetRunStart");
		vchild.SendMessage("BCSetDefault");
		sceneid=1;
		gamestatus=1;
		speed=440;
		objDis=200;
		}
	// Update is called once per frame
	void Update () {
		// gamestatus is set to 1 by BCSetRun, and by RunFrontEfn, which BCEfcManager sends through
		// the root.
		if(gamestatus!=1)
			return;
		// Keys only work while sideId asks for that direction. They are checked before the touch
		// handling and do not depend on sceneid.
		if(sideId==1&&Input.GetKeyDown(KeyCode.D))
			BCSetMove(1);
		if(sideId==2&&Input.GetKeyDown(KeyCode.A))
			BCSetMove(2);
		if(sideId==3&&Input.GetKeyDown(KeyCode.W))
			BCSetMove(3);
		if(sideId==4&&Input.GetKeyDown(KeyCode.S))
			BCSetMove(4);
		
		
		// The scan runs even while waiting; BCLookForward ignores hits while sceneid is 0.
		BCLookForward();
		this.transform.Translate(Vector3.forward*Time.deltaTime*speed);
		if(sceneid==0){		
			foreach(Touch touch in Input.touches) {
				if(touch.phase==TouchPhase.Began)
					touchId=1;
					
				if(touchId==1){
					if(touch.phase==TouchPhase.Moved){
						// Always reads touch 0, doubled. Example: a delta of (6,2) gives hor 12
						// and ver 4, a horizontal swipe, which moves right only if sideId is 1. A
						// swipe the wrong way still clears touchId, so the finger must touch down
						// again.
						float hor=Input.GetTouch(0).deltaPosition.x*2;
						float ver=Input.GetTouch(0).deltaPosition.y*2;
						if(Mathf.Abs(hor)>Mathf.Abs(ver)&&Mathf.Abs(hor)>8f){
							
							touchId=0;
							if(hor>0&&sideId==1){
								BCSetMove(1);
								}
							else if(hor<0&&sideId==2){
								BCSetMove(2);
								}
							break;
							}else 
						if(Mathf.Abs(ver)>Mathf.Abs(hor)&&Mathf.Abs(ver)>8f){
							touchId=0;
							if(ver>0&&sideId==3){
								BCSetMove(3);
								}
							else if(ver<0&&sideId==4){
								BCSetMove(4);
								}
							break;
							}
						}
					}
				if(touch.phase==TouchPhase.Ended){
					
					
						touchId=0;
						}
				
				}
			}
		return;
		}
	void BCLookForward(){
		
		Vector3 _dir= this.transform.TransformDirection(Vector3.forward);
		RaycastHit _hit;
		Vector3 _origin=ihero.position;
		// Ray starts 24 up and 8 along world z from the runner.
		_origin+=new Vector3(0,24,8);
		if (Physics.Raycast(_origin, _dir, out _hit, objDis)){
			if(sceneid==0)
				return;
			// Most tags disable the hit collider so the same object is not hit again; "redcop"
			// relies on the objId guard instead.
			if(_hit.transform.tag.Equals("rmb")){
				objId=1;
				_hit.transform.gameObject.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			if(_hit.transform.tag.Equals("car")){
				objId=2;
				_hit.transform.gameObject.GetComponent<MeshCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			if(_hit.transform.tag.Equals("ust")){
				objId=3;
				_hit.transform.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			if(_hit.transform.tag.Equals("dst")){
				objId=4;
				objDis=360;
				_hit.transform.gameObject.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			if(objId!=5&&_hit.transform.tag.Equals("redcop")){
				objId=5;
				objDis=200;
				StartCoroutine(ASlower());
				return;
				}
			if(objId!=6&&_hit.transform.tag.Equals("yewcop")){
				objId=6;
				_hit.transform.GetComponent<BoxCollider>().enabled=false;
				// Finds the bomb parts through the hit's great-grandparent. BCStopBomb 2 is sent
				// later in BCSetMove.
				refhit=_hit.transform.parent.parent.parent.Find("sbrk(Clone)").Find("parts");
				refhit.SendMessage("BCStopBomb",1);
				bmbst=1;
				StartCoroutine(ASlower());
				return;
				}
			if(_hit.transform.tag.Equals("boom")){
				objId=7;
				_hit.transform.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			if(objId!=8&&_hit.transform.tag.Equals("expo")){
				objId=8;
				_hit.transform.GetComponent<BoxCollider>().enabled=false;
				StartCoroutine(ASlower());
				return;
				}
			// Plays "tutcom" on tui's parent, tells the runner TutorialCom, and starts Relax.
			if(objId!=64&&_hit.transform.tag.Equals("endof")){
				objId=64;
				tui.parent.GetComponent<Animator>().Play("tutcom");
				ihero.SendMessage("TutorialCom");
				StartCoroutine(Relax());
				return;
				}
			}

		}
	/// <summary>
	/// Puts the run into waiting state with one allowed direction. Other ids change nothing.
	/// </summary>
	void BCTutorialsObjs(int id){
		switch(id){
		case 1:
			sceneid=0;
			sideId=1;
			break;
		case 2:
			sceneid=0;
			sideId=2;
			break;
		case 3:
			sceneid=0;
			sideId=3;
			break;
		case 4:
			sceneid=0;
			sideId=4;
			break;
			
			}
		
		}
	/// <summary>
	/// BCSetUi 9 hides the hint arrow ("sndby"). The move is then sent, and the run resumes at 440.
	/// </summary>
	void BCSetMove(int id){
		tui.SendMessage("BCSetUi",9);
		switch(id){
		case 1:
			ihero.gameObject.GetComponent<Animator>().enabled=true;
			hchild.SendMessage("BCSetHorizontal",1);
			break;
		case 2:
			ihero.gameObject.GetComponent<Animator>().enabled=true;
			hchild.SendMessage("BCSetHorizontal",-1);
			break;
		case 3:
			ihero.gameObject.GetComponent<Animator>().enabled=true;
			vchild.SendMessage("BCGetVertical",2);
			break;
		case 4:
			ihero.gameObject.GetComponent<Animator>().enabled=true;
			vchild.SendMessage("BCGetVertical",-2);
			break;		
			
			}
		sceneid=1;
		sideId=0;
		speed=440;
		ihero.SendMessage("BCTurnHard");
		if(bmbst==1){
			bmbst=0;
			refhit.SendMessage("BCStopBomb",2);
			}
		
		}
	public void BCTakeUi(Transform ui){
		this.tui=ui.Find("tutui");
		tui.gameObject.SetActive(true);
		
		}
	/// <summary>
	/// Saves tutype 1, steps speed from 128 down to 16 over 0.8 s, waits 2 s more, then loads scene
	/// index 0.
	/// </summary>
	IEnumerator Relax(){
		PlayerPrefs.SetInt("tutype",1);
		speed=128;
		yield return new WaitForSeconds(0.2f);
		speed=96;
		yield return new WaitForSeconds(0.2f);
		speed=64;
		yield return new WaitForSeconds(0.2f);
		speed=32;
		yield return new WaitForSeconds(0.2f);
		speed=16;
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(0);
		}
	/// <summary>
	/// Speed goes from 360 to 0 in steps of 40 every 0.05 s. objId then picks a direction: 1–4 keep
	/// their own, 5 and 8 go up, 6 right, 7 left. 64 picks none. Example: "yewcop" gives 6, so
	/// sideId 1 and BCSetUi(6) plays "right".
	/// </summary>
	IEnumerator ASlower(){
		ihero.SendMessage("TuSlower");
		speed=360;
		yield return new WaitForSeconds(0.05f);
		speed=320;
		yield return new WaitForSeconds(0.05f);
		speed=280;
		yield return new WaitForSeconds(0.05f);
		speed=240;
		yield return new WaitForSeconds(0.05f);
		speed=200;
		yield return new WaitForSeconds(0.05f);
		speed=160;
		yield return new WaitForSeconds(0.05f);
		speed=120;
		yield return new WaitForSeconds(0.05f);
		speed=80;
		yield return new WaitForSeconds(0.05f);
		speed=40;
		yield return new WaitForSeconds(0.05f);
		speed=0;
		switch(objId){
		case 1:
		case 2:
		case 3:
		case 4:
			BCTutorialsObjs(objId);
			break;
		case 5:
		case 8:
			
			BCTutorialsObjs(3);
			break;
		case 6:
			BCTutorialsObjs(1);
			break;
		case 7:
			BCTutorialsObjs(2);
			break;
			}
		tui.SendMessage("BCSetUi",objId);
		
		}
	public void RunFrontEfn(){
		gamestatus=1;

		}
}
