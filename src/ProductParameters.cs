/*
 * Shows three products for a chosen group and starts a purchase when one is pressed. SetProducts
 * stores the group in groupid and has ProductArrays fill the name, price and count arrays. It then
 * writes them into child slots named "0" to "2", with sprites loaded from a resource folder for
 * that group. PressedProduct later reads groupid to pick the product string passed to
 * iPaymnetManager.purchase, so SetProducts must run first. Update separately turns short taps on
 * 2D colliders into a click animation and a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductParameters : MonoBehaviour {

	public Transform shophead;
	public AudioSource sfx;

	/// <summary>
	/// Screen position where the latest touch began; Update measures the release point against it.
	/// </summary>
	private Vector2 dis;
	/// <summary>
	/// Group chosen by the last SetProducts call: 1, 2, or any other value for the third group.
	/// PressedProduct switches on it.
	/// </summary>
	private int groupid;
	/// <summary>
	/// Name, price label and count text for each product slot, indexed 0..2. iarray is filled only
	/// for group 1.
	/// </summary>
	private string[] narray,parray,iarray;
	/// <summary>
	/// Numeric counts per slot; SetProducts displays them for every group except 1.
	/// </summary>
	private int[] carray;

	/// <summary>
	/// A touch counts as a tap only if it ends within Screen.width/64 pixels of where it began. On
	/// a 1280-pixel-wide screen the limit is 20, so a 30-pixel drag returns without a hit test.
	/// </summary>
	void Update()
	{
		foreach(Touch dokunus in Input.touches)
		{
			if(dokunus.phase==TouchPhase.Began)
			{
				dis = Input.GetTouch(0).position;
				
			}
			if (dokunus.phase == TouchPhase.Canceled || dokunus.phase == TouchPhase.Ended)
			{
				int kon=(int)Vector2.Distance(dis,Input.GetTouch(0).position);
				if(kon>Screen.width/64)
				{
					// Returning here also skips any touches left in this frame.
					return;
				}
				// A ray with no direction, in effect a hit test at the touch point; only objects
				// with a 2D collider react.
				RaycastHit2D r= Physics2D.Raycast(Input.GetTouch(0).position,Vector2.zero);
				if (r.collider!=null)
				{
					// The hit object must carry an Animator with a "scostclk" state.
					r.transform.GetComponent<Animator>().Play("scostclk");
					sfx.PlayOneShot(sfx.clip);
				}
				
			}
		}
		
	}
	/// <summary>
	/// Maps groupid and id to one of nine product strings; id runs 1..3, while SetProducts fills
	/// slots 0..2, and any other id does nothing. The purchase is attempted only once
	/// iPaymnetManager reports isInited, but the screen is logged to analytics whenever an instance
	/// exists.
	/// </summary>
	public void PressedProduct(int id)
	{
		switch(groupid)
		{
		case 1:
			switch(id)
			{
			case 1:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.neogen1");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("NeoGen1");
				break;
			case 2:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.neogen2");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("NeoGen2");
				break;
			case 3:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.neogen3");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("NeoGen3");
				break;
			}
			break;
		case 2:
			switch(id)
			{
			case 1:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.spin1");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Spin1");
				break;
			case 2:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.spin2");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Spin2");
				break;
			case 3:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.spin3");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Spin3");
				break;
			}
			break;

		// Any groupid other than 1 or 2 lands here, including 0 before SetProducts has run.
		default:
			switch(id)
			{
			case 1:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.titan1");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Titan1");
				break;
			case 2:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.titan2");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Titan2");
				break;
			case 3:
				if(iPaymnetManager.isInited)
				{
					iPaymnetManager.purchase("com.telvitix.titan3");
				}
				if(GoogleAnalytics.instance!=null) GoogleAnalytics.instance.LogScreen("Titan3");
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Each slot i is found by the child name "i", and its price text sits under a grandchild with
	/// the same name, so the hierarchy must be slot, then "i", then price. Group 1 shows the iarray
	/// text after "x ", and the other groups show carray directly; slot 2 of group 2 reads "x75".
	/// </summary>
	public void SetProducts(int id)
	{
		groupid=id;
		ProductArrays(id);
		switch(id)
		{
		case 1:
			for(int i=0;i<narray.Length;i++)
			{
				base.transform.Find(""+i).GetComponent<Image>().sprite=(Sprite)Resources.Load("product/iso/"+i,typeof(Sprite));
				base.transform.Find(""+i).Find("pac").GetComponent<Text>().text=narray[i];
				base.transform.Find(""+i).Find(""+i).Find("price").GetComponent<Text>().text=parray[i];
				base.transform.Find(""+i).Find("cou").GetComponent<Text>().text="x "+iarray[i];
				
			}
			break;
		case 2:
			
			for(int i=0;i<narray.Length;i++)
			{
				base.transform.Find(""+i).GetComponent<Image>().sprite=(Sprite)Resources.Load("product/spin/"+i,typeof(Sprite));
				base.transform.Find(""+i).Find("pac").GetComponent<Text>().text=narray[i];
				base.transform.Find(""+i).Find(""+i).Find("price").GetComponent<Text>().text=parray[i];
				base.transform.Find(""+i).Find("cou").GetComponent<Text>().text="x"+carray[i];
				
			}
			break;
		default:
			for(int i=0;i<narray.Length;i++)
			{
				base.transform.Find(""+i).GetComponent<Image>().sprite=(Sprite)Resources.Load("product/bor/"+i,typeof(Sprite));
				base.transform.Find(""+i).Find("pac").GetComponent<Text>().text=narray[i];
				base.transform.Find(""+i).Find(""+i).Find("price").GetComponent<Text>().text=parray[i];
				base.transform.Find(""+i).Find("cou").GetComponent<Text>().text="x"+carray[i];
				
			}
			break;
		}
		
	}
	/// <summary>
	/// The arrays are created on the first call and reused afterwards, so each call overwrites all
	/// three slots for the chosen group. PlayerPrefs.GetInt returns 0 when "lisanid" is unset,
	/// which picks the $ labels; only 1 picks the TL labels.
	/// </summary>
	void ProductArrays(int id)
	{
		if(narray==null)
		{
			narray=new string[3];
			parray=new string[3];
			carray=new int[3];
		}
		int lisid=PlayerPrefs.GetInt("lisanid");
		switch(id)
		{
		case 2:
			narray[0]="Spin Token";				
			if(lisid==1)
				parray[0]="2 TL";
			else
				parray[0]="0.99 $";
			carray[0]=10;			
			narray[1]="Spin Token Medium";			
			if(lisid==1)
				parray[1]="4 TL";
			else	
				parray[1]="1.49 $";
			carray[1]=25;			
			narray[2]="Spin Token Mega Box";
			if(lisid==1)
				parray[2]="8 TL";
			else
				parray[2]="1.99 $";
			carray[2]=75;
			break;
		case 1:
			// Re-created on each group 1 call; it holds thousands-separated text matching carray.
			iarray=new string[3];
			narray[0]="NeoGen";
			if(lisid==1)
				parray[0]="2 TL";
			else
				parray[0]="0.99 $";
			carray[0]=250000;
			iarray[0]="250,000";
			
			narray[1]="NeoGen Medium";
			if(lisid==1)
				parray[1]="4 TL";
			else
				parray[1]="1.49 $";
			carray[1]=500000;
			iarray[1]="500,000";
			
			narray[2]="NeoGen Mega Box";
			if(lisid==1)
				parray[2]="8 TL";
			else			
				parray[2]="1.99 $";
			carray[2]=1000000;
			iarray[2]="1,000,000";
			break;
		default:
			narray[0]="Titan Bor";			
			if(lisid==1)
				parray[0]="2 TL";
			else			
				parray[0]="0.99 $";
			carray[0]=25;
			
			narray[1]="Titan Bor Medium";			
			if(lisid==1)
				parray[1]="4 TL";
			else
				parray[1]="1.49 $";
			carray[1]=100;
			
			narray[2]="Titan Bor Mega Box";
			if(lisid==1)
				parray[2]="8 TL";
			else
				parray[2]="1.99 $";
			carray[2]=250;
			break;
		}
	}
}
