using UnityEngine;
using System.Collections;

public class BCEfcManager : MonoBehaviour {
	public Transform[] exps;
	public Transform bfx;
	public Transform mcm;
	public AudioSource runmfx;
	int mfxplay;
	// Use this for initialization
	void OnEnable () {
		// Above stareaid 2 the music fade starts right away. Otherwise it waits for the BCExpos0
		// animation event.
		if(BCSceneManager.stareaid>2){
			this.GetComponent<Animator>().Play("difgo");
			StartCoroutine(OpenVolume());
		}else{
			this.GetComponent<Animator>().Play("gogo");
		
		}

	
	
	
	}
	public void EffectTheEnd(){
		this.transform.root.SendMessage("RunFrontEfn");
		mcm.camera.enabled=true;
		mcm.gameObject.SetActive(true);
		Destroy(this.gameObject);
		
		
	}
	public void RunDiffEff(){
		this.transform.root.SendMessage("AfterDiffRun");
		}
	
	public void DiffEffTheEnd(){
		// muvol is a stored fraction cut to whole percent. For example, 0.75 becomes 75, so the
		// run music plays at 0.2*75/100 = 0.15.
		int _opVol=(int)(PlayerPrefs.GetFloat("muvol")*100);
		runmfx.volume=0.2f*_opVol/100;
		runmfx.Play();
		mcm.gameObject.SetActive(true);
		Destroy(this.gameObject);
		}
	public void BCExpos0(){
		exps[0].gameObject.SetActive(true);
		bfx.audio.Play();
		PlayRunEnter();

	
	}
	public void BCExpos1(){
		exps[1].gameObject.SetActive(true);
		bfx.audio.Play();
		
	
		
	}
	void Update(){
		// mfxplay is set to 1 by OpenVolume. When the intro clip stops, the run music starts, and
		// 2 keeps this from happening again.
		if(!this.audio.isPlaying&&mfxplay==1){
			mfxplay=2;
			int _opVol=(int)(PlayerPrefs.GetFloat("muvol")*100);
			runmfx.volume=0.2f*_opVol/100;
			runmfx.Play();
			}
		}
	public void PlayRunEnter(){
		
		StartCoroutine(OpenVolume());

		}
	/// <summary>
	/// Fades the volume in.
	/// </summary>
	IEnumerator OpenVolume(){
		AudioSource _intro=this.audio;
		int _opVol=(int)(PlayerPrefs.GetFloat("muvol")*100);
		// The volume already on the source is scaled by the stored percent. The fade starts from
		// one eighth of that and adds another eighth every 0.02 s, seven times, up to the whole.
		float _full=_intro.volume*_opVol/100;
		float _eighth=_full/8;
		_intro.volume=_eighth;
		_intro.Play();
		mfxplay=1;
		
		for(int i=0;i<7;i++){
			_intro.volume+=_eighth;
			yield return new WaitForSeconds(0.02f);
			}
		
		
		}
}
