using UnityEngine;

/// <summary>
/// Copies the "gr" child and leaves the copy three levels up, so it is outside this object's
/// branch.
/// </summary>
public class BCCopyGone : MonoBehaviour {
	public void BCCopy(){
		Transform _vlamFind=this.transform.Find("gr");
		Transform _hornCopier=(Transform)Transform.Instantiate(_vlamFind);
		_hornCopier.position=_vlamFind.position;
		_hornCopier.parent=this.transform.parent.parent.parent;
		_hornCopier.localScale=new Vector3(1f,1f,1f);
		_hornCopier.GetComponent<Animator>().enabled=true;
		// The ancestor three levels up must have an Animator with a "cdsgo" state.
		this.transform.parent.parent.parent.GetComponent<Animator>().Play("cdsgo");
		


	}

	 
}
