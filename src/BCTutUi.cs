/*
 * Tutorial hint panel. BCSetUi gets a step id by SendMessage from BCTutorialMover, plays an arrow
 * animation for it, and writes the hint text in the stored language. SetGTImge places the "graui"
 * graphic and picks its sprite from Resources "tut/". hvokstate remembers that "con" has already
 * been shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BCTutUi : MonoBehaviour {
	public Text wart;
	int hvokstate;
	/// <summary>
	/// Ids 1 and 6 play "right", 2 and 7 "left", 3, 5 and 8 "upper", and 4 "downer". Any other id
	/// plays "sndby", including 9, which BCTutorialMover sends after the player moves.
	/// </summary>
	void BCSetUi(int id){
		switch(id){

		case 1:
		case 6:
			this.gameObject.GetComponent<Animator>().Play("right");
			break;
		case 2:
		case 7:
			this.gameObject.GetComponent<Animator>().Play("left");
			break;
		case 3:
		case 5:
		case 8:
			this.gameObject.GetComponent<Animator>().Play("upper");
			break;
		case 4:
			this.gameObject.GetComponent<Animator>().Play("downer");
			break;
		default:
			this.gameObject.GetComponent<Animator>().Play("sndby");
			break;
			}
		SetLisan(id);
		}
	/// <summary>
	/// A lisanid of 8 picks the Turkish lines; any other value, including 0 when the key is unset,
	/// picks English. An id outside 1–8 leaves the current text unchanged.
	/// </summary>
	void SetLisan(int id){
		int _lisanid=PlayerPrefs.GetInt("lisanid");
		switch(_lisanid){
		case 8:
			switch(id){
				
			case 1:
				wart.text="Geçmek için sağa kaydır.";
				break;
			case 2:
				wart.text="Geçmek için sola kaydır.";
				break;
			case 3:
				wart.text="Geçmek için yukarı kaydır.";
				break;
			case 4:
				wart.text="Geçmek için aşağı kaydır.";
				break;
			case 5:
				wart.text="Vurmak için yukarı kaydır.";
				break;
			case 6:
				wart.text="Geçmek için sağa kaydır.";
				break;
			case 7:
				wart.text="Geçmek için sola kaydır.";
				break;
			case 8:
				wart.text="Atlamak için yukarı kaydır.";
				break;
				}
			break;
		default:
			switch(id){
				
			case 1:
				wart.text="Scroll right to switch.";
				break;
			case 2:
				wart.text="Scroll left to switch.";
				break;
			case 3:
				wart.text="Scroll up to switch.";
				break;
			case 4:
				wart.text="Scroll down to switch.";
				break;
			case 5:
				wart.text="Scroll up to hit.";
				break;
			case 6:
				wart.text="Scroll right to switch.";
				break;
			case 7:
				wart.text="Scroll left to switch.";
				break;
			case 8:
				wart.text="Scroll up to jump.";
				break;
				}
			
			break;
			}
		
		}
	/// <summary>
	/// All cases move "graui". Only cases 9 and 10 reset its scale to 1, so the x mirror set by
	/// case 2 stays through later calls to cases 1, 3, 4 and default.
	/// </summary>
	public void SetGTImge(int id){
		switch(id){
		case 4:
			this.transform.Find("graui").localPosition=new Vector3(0f,-16f,0f);
			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/3",typeof(Sprite ));
			break;
		case 3:
			this.transform.Find("graui").localPosition=new Vector3(0f,16f,0f);
			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/2",typeof(Sprite ));
			break;
		// Case 2 reuses sprite 1 on the left side, mirrored horizontally, instead of loading a
		// sprite of its own.
		case 2:
			this.transform.Find("graui").localPosition=new Vector3(-32f,0f,0f);
			this.transform.Find("graui").localScale=new Vector3(-1f,1f,1f);

			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/"+1,typeof(Sprite ));
			break;
		case 1:
			this.transform.Find("graui").localPosition=new Vector3(32f,0f,0f);
			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/"+id,typeof(Sprite ));
			break;
		case 9:
			this.transform.Find("graui").localPosition=new Vector3(0f,0f,0f);
			this.transform.Find("graui").localScale=new Vector3(1f,1f,1f);

			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/0",typeof(Sprite ));
			this.gameObject.GetComponent<Animator>().Play("gup");
			break;
		case 10:
			this.transform.Find("graui").localPosition=new Vector3(0f,0f,0f);
			this.transform.Find("graui").localScale=new Vector3(1f,1f,1f);
			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/0",typeof(Sprite ));
			this.gameObject.GetComponent<Animator>().Play("gright");
			// hvokstate starts at 0, so "con" is activated only the first time case 10 runs for
			// this component.
			if(hvokstate==0){
				this.transform.Find("con").gameObject.SetActive(true);
				hvokstate=1;
				}
			break;
		default:
			this.transform.Find("graui").localPosition=new Vector3(0f,0f,0f);
			this.transform.Find("graui").GetComponent<Image>().sprite=(Sprite)Resources.Load("tut/"+0,typeof(Sprite ));
			break;
			}
		}
	/// <summary>
	/// Plays the same "gup" animation as case 9, but leaves the graphic unchanged.
	/// </summary>
	public void GravitutyHok(){
		this.gameObject.GetComponent<Animator>().Play("gup");
		
		}
}
