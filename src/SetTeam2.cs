/*
 * Builds the 18-node mission map for saved mission indexes of 36 and above, from the mmode/team2
 * XML resource. SetParameters loads the mission image and the gray sprite, BCGetMissionXyz parses
 * x, y, ras and rcs for each node, and CreateChild clones the templates "n" and "f" into
 * completed, focused and empty nodes. ClosedInfo replays "focus" on the "fn" clone only when
 * inthis was set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class SetTeam2 : MonoBehaviour {

	Sprite imge;
	Sprite upi;
	int[] mxs;
	int[] mys;
	int[] ras;// açı
	int[] rcs; //rocount
	bool inthis;
	public void SetParameters(int tip)
	{
		imge=(Sprite)Resources.Load("misimage/"+tip,typeof(Sprite));
		upi=(Sprite)Resources.Load("mmode/agray",typeof(Sprite));
		BCGetMissionXyz();
	}
	public void ClosedInfo()
	{
		if(inthis)
		{
			transform.Find("fn").gameObject.GetComponent<Animator>().Play("focus");
		}
	}
	/// <summary>
	/// Nodes are the children of the root scene0 element, each holding four integer children read
	/// in document order through stp.
	/// </summary>
	void BCGetMissionXyz()
	{
		
		
		TextAsset tas=(TextAsset)Resources.Load("mmode/team2", typeof(TextAsset));
		XmlDocument xmlDoc=new XmlDocument();
		xmlDoc.LoadXml(tas.text);
		
		XmlNodeList nlist=xmlDoc.SelectNodes("/scene0");
		int stp=0;
		XmlNode node0=nlist.Item(0);
		mxs=new int[node0.ChildNodes.Count];
		mys=new int[mxs.Length];
		ras=new int[mxs.Length];
		rcs=new int[mxs.Length];
		foreach(XmlNode node in node0)
		{
			try
			{
				mxs[stp]=int.Parse(node.ChildNodes.Item(0).InnerText);
				mys[stp]=int.Parse(node.ChildNodes.Item(1).InnerText);
				ras[stp]=int.Parse(node.ChildNodes.Item(2).InnerText);
				rcs[stp]=int.Parse(node.ChildNodes.Item(3).InnerText);
				
				stp++;
			}catch (XmlException){}
		}
		CreateChild();
	}
	/// <summary>
	/// Index 40 gives gox 4 (40 % 18): nodes 0–3 are completed, node 4 is focused and nodes 5–17
	/// are empty. Below 36, fri and fi are 0, so all 18 nodes are built empty.
	/// </summary>
	void CreateChild()
	{
		int crid=PlayerPrefs.GetInt("currfomiss");
		int gox=0;
		int fri=0;// son indis
		int fi=0; // focus indis
		inthis=false;
		if(crid>=36)
		{
			inthis=true;
			gox=crid%18;
			fri=gox;
			fi=gox+1;
		}
		else
		{
			fri=0;
			fi=0;
		}
		RectTransform ch0=(RectTransform)transform.Find("n");
		RectTransform cho;
		for(int i=0;i<fri;i++)
		{	
			// completed
			cho=(RectTransform)Object.Instantiate(ch0);
			cho.parent=transform;
			cho.anchoredPosition3D=new Vector3(mxs[i],mys[i],0);
			cho.localScale=new Vector3(1,1,1);
			
			cho.Find("down").GetComponent<Image>().sprite=upi;
			cho.name=""+i;
			cho.gameObject.SetActive(true);
			cho.Find("roo").gameObject.SetActive(true);
			int[] pos=new int[2];
			pos[0]=rcs[i];
			pos[1]=ras[i];
			// Each completed node receives rcs then ras through SetRooCount.
			cho.Find("roo").SendMessage("SetRooCount",pos);
		}
		if(inthis)
		{
			cho=(RectTransform)transform.Find("f");
			RectTransform fcho=(RectTransform)Object.Instantiate(cho);
			fcho.parent=transform;
			fcho.anchoredPosition3D=new Vector3(mxs[gox],mys[gox],0);
			fcho.localScale=new Vector3(1,1,1);
			
			fcho.Find("up").Find("imge").GetComponent<Image>().sprite=imge;
			// Named "fn" so ClosedInfo can find this focus clone later.
			fcho.name="fn";
			fcho.gameObject.SetActive(true);
		}	
		for(int i=fi;i<18;i++)
		{	
			// null
		
			cho=(RectTransform)Object.Instantiate(ch0);
			cho.parent=transform;
			cho.anchoredPosition3D=new Vector3(mxs[i],mys[i],0);
			cho.localScale=new Vector3(1,1,1);
			
			cho.Find("up").gameObject.SetActive(true);
			cho.name=""+i;
			cho.gameObject.SetActive(true);
			
		}
	}
}
