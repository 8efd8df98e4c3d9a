/*
 * Clones child "gr" in place under the great-grandparent at unit scale, starts its Animator, and
 * plays "cdsgo" on that great-grandparent.
 */
using UnityEngine;

public class BCCopyGone : MonoBehaviour {
	public void BCCopy(){
		Transform _gr=this.transform.Find("gr");
		Transform _copy=(Transform)Transform.Instantiate(_gr);
		_copy.position=_gr.position;
		_copy.parent=this.transform.parent.parent.parent;
		_copy.localScale=new Vector3(1f,1f,1f);
		_copy.GetComponent<Animator>().enabled=true;
		this.transform.parent.parent.parent.GetComponent<Animator>().Play("cdsgo");
		


	}

	 
}
