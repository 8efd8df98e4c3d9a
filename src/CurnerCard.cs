using UnityEngine;

public class CurnerCard : MonoBehaviour {
	public AudioSource swipp;
	 int clickable;
	int pharid;


	public void Murning(int id){
		// The child is chosen by id, but the sprite comes from pharid.
		transform.Find(""+id).GetComponent<UnityEngine.UI.Image>().sprite=(Sprite)Resources.Load("fcrds/"+pharid,typeof(Sprite));


		}
	public void SetWhossh(){
		swipp.Play();

		}
	/// <summary>
	/// Returns -1 the first time pharid is checked and records it in "cypecnt". After that it
	/// returns 1.
	/// </summary>
	int CheckFirstable(){
		string _trs=PlayerPrefs.GetString("cypecnt");
		bool _std=_trs.Contains(""+pharid);
		int _result=0;
		if(_trs.Equals("")||_trs==null||!_std){
			_result=-1;
			}else if(_std){
			_result=1;
			}
		if(_result<0){
			_trs+=""+pharid;
			PlayerPrefs.SetString("cypecnt",_trs);
			}
		
		return _result;
		}
	public void ShowCype(int id){
		RectTransform _im=(RectTransform)transform.Find(""+id).Find("img");
		// Range gives 0 to 39. 21 to 39 (19/40) gives +3, exactly 1 (1/40) gives x2, and the other
		// 20/40 give +2.
		int _rnd= Random.Range(0,40);
		if(_rnd>20)_rnd=2;
		else if(_rnd==1)_rnd=1;
		else _rnd=0;
		if(_rnd!=0)
			if(CheckFirstable()<0){
			_rnd=0;
			}
		string _rawdat=string.Empty;
		_rawdat=PlayerPrefs.GetString("character"+pharid);
		// Fields are separated by ";". The +2, +3 and x2 counters sit at indexes 4, 5 and 6, and
		// int.Parse throws if the field is empty or missing.
		string[] _rdat=BCDataParse(_rawdat);
		switch(_rnd){
		case 2:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="+3";
			_im.gameObject.SetActive(true);
			int _err=int.Parse(_rdat[5]);
			
			_err+=1;
			_rdat[5]=_err+"";
			break;
		case 1:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="x2";
			_im.gameObject.SetActive(true);
			int _ers=int.Parse(_rdat[6]);
			
			_ers++;
			_rdat[6]=_ers+"";
			break;
		default:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="+2";
			_im.gameObject.SetActive(true);
			int _ess=int.Parse(_rdat[4]);
			
			_ess+=1;
			_rdat[4]=_ess+"";
			break;
			}

			_rawdat="";
			// Every field is written with a trailing ";", which BCDataParse needs to read the last
			// field.
			for(int i=0;i<_rdat.Length;i++){
				_rawdat+=_rdat[i]+";";
				}
			PlayerPrefs.SetString("character"+pharid,_rawdat);
		clickable=1;
		
		// The button is disabled so a card can be revealed only once.
		transform.Find(""+id).GetComponent<UnityEngine.UI.Button>().enabled=false;
		
		}
	/// <summary>
	/// There are eight fixed slots. Text after the last ";" is dropped, more than eight fields
	/// throws, and unfilled slots stay null.
	/// </summary>
	string[] BCDataParse(string data){
		string[] _result=new string[8];
		
		int _tps=0;
		string _tmp="";
		for(int i=0;i<data.Length;i++){
			
			if(!data.Substring(i,1).Equals(";")){
				_tmp+=data.Substring(i,1);
				}else{
				_result[_tps]=_tmp;
				
				_tmp="";
				_tps++;
					}
			}
		return _result;
		}
	public void PharId(int id){
		// pharid is zero-based, one less than the id passed in.
		pharid=id-1;

		}
	void Update () {
		// After a reveal, any mouse release, Backspace or Escape closes the window.
		if(clickable==1){
			if(Input.GetMouseButtonUp(0))
				transform.parent.SendMessage("ClosedWindow");
			if(Input.GetKeyDown(KeyCode.Backspace)||Input.GetKeyDown(KeyCode.Escape))
				transform.parent.SendMessage("ClosedWindow");
			}
		}
}
