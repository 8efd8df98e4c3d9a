/*
 * Reveals a card reward for the character set through PharId, stored as id minus 1. ShowCype rolls
 * the reward, shows its label, bumps one counter in the saved "character" record, and disables the
 * card button. After that, any mouse-up or back key sends ClosedWindow to the parent.
 */
using UnityEngine;

public class CurnerCard : MonoBehaviour {
	public AudioSource swipp;
	 int clickable;
	int pharid;


	public void Murning(int id){
		// Sets card id's sprite to "fcrds/" plus pharid.
		transform.Find(""+id).GetComponent<UnityEngine.UI.Image>().sprite=(Sprite)Resources.Load("fcrds/"+pharid,typeof(Sprite));


		}
	public void SetWhossh(){
		swipp.Play();

		}
	/// <summary>
	/// Returns -1 the first time a pharid is checked and appends it to "cypecnt". It returns 1
	/// after that.
	/// </summary>
	int CheckFirstable(){
		string _seen=PlayerPrefs.GetString("cypecnt");
		bool _wasSeen=_seen.Contains(""+pharid);
		int _result=0;
		if(_seen.Equals("")||_seen==null||!_wasSeen){
			_result=-1;
			}else if(_wasSeen){
			_result=1;
			}
		if(_result<0){
			_seen+=""+pharid;
			PlayerPrefs.SetString("cypecnt",_seen);
			}
		
		return _result;
		}
	public void ShowCype(int id){
		RectTransform _im=(RectTransform)transform.Find(""+id).Find("img");
		// Range gives 0–39. Values 21–39 become 2 (19 in 40), exactly 1 stays 1 (1 in 40), and the
		// rest become 0. A nonzero roll on a character's first check is forced to 0. A roll of 0
		// does not record the character.
		int _rnd= Random.Range(0,40);
		if(_rnd>20)_rnd=2;
		else if(_rnd==1)_rnd=1;
		else _rnd=0;
		if(_rnd!=0)
			if(CheckFirstable()<0){
			_rnd=0;
			}
		string _rawdat=PlayerPrefs.GetString("character"+pharid);
		string[] _rdat=BCDataParse(_rawdat);
		// Roll 2 shows "+3" and adds 1 to field 5, roll 1 shows "x2" and adds to field 6, and roll
		// 0 shows "+2" and adds to field 4.
		switch(_rnd){
		case 2:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="+3";
			_im.gameObject.SetActive(true);
			_rdat[5]=(int.Parse(_rdat[5])+1)+"";
			break;
		case 1:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="x2";
			_im.gameObject.SetActive(true);
			_rdat[6]=(int.Parse(_rdat[6])+1)+"";
			break;
		default:
			_im.Find("mxt").GetComponent<UnityEngine.UI.Text>().text="+2";
			_im.gameObject.SetActive(true);
			_rdat[4]=(int.Parse(_rdat[4])+1)+"";
			break;
			}

			// Rebuilds the record with ";" after each of the 8 fields. Fields the parse left null
			// are written as empty.
			_rawdat="";
			for(int i=0;i<_rdat.Length;i++){
				_rawdat+=_rdat[i]+";";
				}
			PlayerPrefs.SetString("character"+pharid,_rawdat);
		clickable=1;
		
		transform.Find(""+id).GetComponent<UnityEngine.UI.Button>().enabled=false;
		
		}
	/// <summary>
	/// Each ";" closes a field. Text after the last ";" is dropped, and a ninth ";" would index
	/// past the 8-entry array and throw.
	/// </summary>
	string[] BCDataParse(string data){
		string[] _result=new string[8];
		
		int _field=0;
		string _tmp="";
		for(int i=0;i<data.Length;i++){
			
			if(!data.Substring(i,1).Equals(";")){
				_tmp+=data.Substring(i,1);
				}else{
				_result[_field]=_tmp;
				
				_tmp="";
				_field++;
					}
			}
		return _result;
		}
	public void PharId(int id){
		pharid=id-1;

		}
	void Update () {
		// Set only by ShowCype, so closing works only after a card is revealed.
		if(clickable==1){
			if(Input.GetMouseButtonUp(0))
				transform.parent.SendMessage("ClosedWindow");
			if(Input.GetKeyDown(KeyCode.Backspace)||Input.GetKeyDown(KeyCode.Escape))
				transform.parent.SendMessage("ClosedWindow");
			}
		}
}
