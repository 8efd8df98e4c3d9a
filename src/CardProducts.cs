/*
 * On enable, writes the three price labels for the stored language. In Update, a touch that ends
 * close to where it began counts as a tap. The tap is hit-tested in 2D at that point, and whatever
 * it hits plays "scostclk" along with the sfx clip.
 */
using UnityEngine;

public class CardProducts : MonoBehaviour {
	public AudioSource sfx;
	Vector2 dis;
	void OnEnable () {
		 
		SetProducts();
		}
	void Update () {
		foreach (Touch touch in Input.touches) {
			if(touch.phase==TouchPhase.Began){
				
				// Both the start and the end point come from touch 0.
				dis=Input.GetTouch(0).position;
				
				
				}
			if(touch.phase==TouchPhase.Ended||touch.phase==TouchPhase.Canceled){
				
				// Example: on a screen 1280 wide the limit is 20 px, so a 25 px drag is ignored.
				// The return also skips any other touches this frame.
				int _moved= (int)Vector2.Distance( dis,Input.GetTouch(0).position);
				if(_moved>Screen.width/64)
					return;
				// A 2D hit test at the touch point. Whatever it hits must have an
				// Animator with "scostclk".
				RaycastHit2D _hit= Physics2D.Raycast(Input.GetTouch(0).position,Vector2.zero);
				if(_hit.collider!=null){
					_hit.transform.GetComponent<Animator>().Play("scostclk");
					sfx.PlayOneShot(sfx.clip);
					}
				}
			}
		}
	public void SetProducts(){
		int _lisanid=PlayerPrefs.GetInt("lisanid");
		// lisanid 1 selects lira prices; any other value selects dollar prices.
		if(_lisanid==1){
			transform.Find("0").Find("scp").Find("price").GetComponent<UnityEngine.UI.Text>().text="3 TL";
			transform.Find("1").Find("acp").Find("price").GetComponent<UnityEngine.UI.Text>().text="6 TL";
			transform.Find("2").Find("gcp").Find("price").GetComponent<UnityEngine.UI.Text>().text="9 TL";
		}else{
			transform.Find("0").Find("scp").Find("price").GetComponent<UnityEngine.UI.Text>().text="0.99 $";
			transform.Find("1").Find("acp").Find("price").GetComponent<UnityEngine.UI.Text>().text="1.99 $";
			transform.Find("2").Find("gcp").Find("price").GetComponent<UnityEngine.UI.Text>().text="2.99 $";
			}
		}
}
