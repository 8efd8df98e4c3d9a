/*
 * Each enable resets the "green" image fill to zero and fills it over about five seconds, then
 * hides the bar and resets a BCControll static chosen by otype. otype is set through SetParams and
 * kept across enables.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BCObjeBar : MonoBehaviour {
	public Transform shid;
	Image ogreen;
	int otype;
	// Use this for initialization
	void OnEnable () {
		if(ogreen==null)ogreen=this.transform.Find("green").GetComponent<Image>();
		ogreen.fillAmount=0.0f;
		StartCoroutine(BarFilling());
	}
	public void SetParams(int type){
		otype=type;
		if(otype==1)shid.gameObject.SetActive(true);
	}
	IEnumerator BarFilling(){
		// 500 steps of 0.002 reach a fill of 1.0. Each step waits at least 0.01 s.
		for(int i=0;i<500;i++){
			yield return new WaitForSeconds(0.01f);
			ogreen.fillAmount+=0.002f;
			}
		this.gameObject.SetActive(false);
		// Only types 0, 1 and 2 reset anything. Type 1 also hides shid, which SetParams(1) showed.
		switch(otype){
		case 0:
			BCControll.misost=-1;
			break;
		case 1:
			BCControll.shidid=0;
			shid.gameObject.SetActive(false);
			break;
		case 2:
			BCControll.maidst=-1;
			break;
			}

	
	
	}
}
