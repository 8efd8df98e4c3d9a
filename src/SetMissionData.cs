/*
 * Drives a mission-detail screen: when enabled it clones three template panels, sets localized
 * labels, loads the mission list for the current language from Resources, and scrolls a group of
 * panels to the saved mission. Setup is one chained call path, SetLisan to BCGetMissions to
 * SetFocId to SetFocusableId to SetMissionTypes, and iAchievements has to run after it because it
 * reads the currentId that SetFocId stores. The parallel arrays mods, limits and types hold one
 * entry per mission and are indexed by currentId throughout. status records whether the info panel
 * is open, so Escape or Backspace either closes that panel or leaves the screen. PressedPlayDown
 * writes the chosen mission to PlayerPrefs before PressedPlayUp asks the root object to start it.
 */
using UnityEngine;
using System;
using System.Xml;
using UnityEngine.UI;

public class SetMissionData : MonoBehaviour
{
    

		/// <summary>
		/// Panel whose anchoredPosition.x SetFocusableId sets to bring the focused mission into
		/// view; only the x value changes, y is always 0.
		/// </summary>
		public RectTransform groups;
		/// <summary>
		/// Receives the "XnlockAchievement" message from iAchievements.
		/// </summary>
		public Transform icntrllr;
		/// <summary>
		/// Template panels cloned in OnEnable; the slot of each clone in teams is its index here,
		/// so refs may hold at most three entries.
		/// </summary>
		public RectTransform[] refs;
		/// <summary>
		/// The three live clones; OnEnable recreates them and ClearTeams destroys them, so they
		/// exist only while the screen is shown.
		/// </summary>
		RectTransform[] teams;
		/// <summary>
		/// tags[0] is the mission heading and tags[1] the description; the parent of tags[0] also
		/// holds the "mimge/imge" image and the "play/imge/play" label that other methods find by
		/// path.
		/// </summary>
		public Text[]	tags;
		public Text		bactxt;
		/// <summary>
		/// Played by ShowMissionInfo when the info panel opens.
		/// </summary>
		public AudioSource	whosh;

		/// <summary>
		/// 1 while the info panel is open, 0 otherwise; Update uses it to choose between closing
		/// the panel and leaving the screen.
		/// </summary>
		int				status;
		/// <summary>
		/// Mission index read from the "currmiss" pref in SetFocId; it indexes mods, limits and
		/// types and drives achievement thresholds.
		/// </summary>
		int				currentId;
		/// <summary>
		/// Mission descriptions, limits and type codes from the XML, filled in step by the same
		/// counter so index i describes one mission in all three arrays.
		/// </summary>
		string[]		mods;
		int[]			limits;
		int[]			types;
		int[]			mtypes;
		/// <summary>
		/// Localized prefixes; only infotag[0], the heading prefix, is read.
		/// </summary>
		string[]		infotag;

		void OnEnable () 
		{
				// Each clone is placed at the index of its template in refs, so clones keep the
				// order of the templates.
				teams = new RectTransform[3];
				foreach (RectTransform reff in refs)
				{
						RectTransform clone = (RectTransform)Instantiate(reff);
						// Setting Transform.parent keeps the world position, which changes local
						// values, so the next two lines copy the template's anchored position and
						// reset the scale to one.
						clone.parent = reff.parent;
						clone.anchoredPosition3D = reff.anchoredPosition3D;
						clone.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						teams[ System.Array.IndexOf(refs, reff) ] = clone;
				}
				// SetLisan sets currentId through its call chain, so it must come before
				// iAchievements.
				SetLisan();
				iAchievements();
		}

		/// <summary>
		/// Compares the progress stage stored in "achvmnts" with the mission index and sends an
		/// unlock message once the index passes the stage's threshold. Example: stage 2 with
		/// currentId 30 sends it because 30 &gt; 24; stage values outside 0 to 4 send nothing.
		/// </summary>
		void iAchievements()
		{
				int chiev = PlayerPrefs.GetInt("achvmnts");

				switch (chiev)
				{
						case 0:
						if(currentId > 0) icntrllr.SendMessage("XnlockAchievement");
						break;

						case 1:
						if(currentId > 10) icntrllr.SendMessage("XnlockAchievement");
						break;

						case 2:
						if(currentId > 24) icntrllr.SendMessage("XnlockAchievement");
						break;

						case 3:
						if(currentId > 36) icntrllr.SendMessage("XnlockAchievement");
						break;

						case 4:
						if(currentId > 52) icntrllr.SendMessage("XnlockAchievement");
						break;
				}
		}

		public void ClearTeams()
		{
				// When "whstty" is 2 the screen returns to scene 0 and the flag is cleared so the
				// next exit takes the normal path; otherwise the clones are destroyed so the next
				// OnEnable can rebuild them cleanly.
				int tty = PlayerPrefs.GetInt("whstty");
				if(tty == 2)
				{
						Application.LoadLevelAsync(0);
						PlayerPrefs.SetInt("whstty", 0);
				}
				else {
						Destroy(teams[0].gameObject);
						Destroy(teams[1].gameObject);
						Destroy(teams[2].gameObject);
						transform.root.SendMessage("BCHomeOfMMode");
				}
		}

		/// <summary>
		/// Reads the mission XML for language id lid, for example "mmode/missions8" when lid is 8,
		/// and fills the three parallel arrays. Each child of the root element is one mission, and
		/// its first three child nodes give the description, the limit and the type code.
		/// </summary>
		void BCGetMissions(int lid)
	{
			TextAsset misXML = (TextAsset)Resources.Load("mmode/missions" + lid, typeof(TextAsset));		
			XmlDocument xmlDoc = new XmlDocument();
		  xmlDoc.LoadXml( misXML.text);
		  // An XML document has one root element, so this selects at most one node and the outer
		  // loop runs once at most.
		  XmlNodeList levelsList = xmlDoc.SelectNodes("/scene0");
				
			int s = 0;
      foreach (XmlNode lvl in levelsList)
      {
					XmlNodeList lvlcontent = lvl.ChildNodes;

					// The arrays are sized by the number of children, one slot per mission.
					mods = new string[ lvlcontent.Count ];
					limits = new int[ mods.Length ];
					types = new int[ mods.Length ];
              
					foreach (XmlNode levelsInfo in lvlcontent)
					{
							try
							{
									// s advances only after all three fields are stored, so a node
									// whose read throws XmlException leaves its slot to be filled
									// by the next node.
									mods[s] = levelsInfo.ChildNodes.Item(0).InnerText;
									limits[s] = int.Parse( levelsInfo.ChildNodes.Item(1).InnerText );
									types[s] = int.Parse( levelsInfo.ChildNodes.Item(2).InnerText );
									s++;
							}
							catch (System.Xml.XmlException)  
							{}   
					}
				}

				// Runs after the arrays are filled, because the focus and parameter setup that
				// follows reads types[currentId].
				SetFocId();
		}

		/// <summary>
		/// Opens the info panel, locks the scroller while it is open and sets status to 1;
		/// CloseInfoUp reverses the lock and the status.
		/// </summary>
		public void ShowMissionInfo()
		{
				GetComponent<Animator>().Play("infodef");
				transform.Find("scroller").GetComponent<ScrollRect>().enabled = false;
				status = 1;
				whosh.Play();
		}

		void Update()
		{
				// Backspace is treated the same as Escape.
				if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
				{ 
						switch(status)
						{
								case 1:
								status = 0;
								CloseInfo();
								break;
							
								default:
								ClearTeams();
								break;
						}
				}
		}

		/// <summary>
		/// For type 0 missions the stored limit is scaled by the current character's level, which
		/// is the third field of the "character"+id pref, and the description is rebuilt from it.
		/// Example: limit 500 and level 3 give 1500 and "Run 1,500 Mills". Because
		/// limits[currentId] is overwritten, PressedPlayDown later stores the scaled value.
		/// </summary>
		public void SetParameters()
		{
				if(types[currentId] == 0)
				{
						int carId = PlayerPrefs.GetInt("curcarId");
						string curchar = PlayerPrefs.GetString("character" + carId);
						int lvl = BCXFactorParse(curchar, 8);
						limits[currentId] = lvl * limits[currentId];
						SetType0Desc();
				}
				// The heading shows a 1-based number, so currentId 4 reads as the prefix followed
				// by 5.
				tags[0].text = infotag[0] + (currentId + 1);
				tags[1].text = mods[currentId];
				// The mission image is loaded by type code, for example "misimage/0" for type 0.
				tags[0].transform.parent.Find("mimge").Find("imge").gameObject.GetComponent<Image>().sprite = (Sprite)Resources.Load("misimage/"+types[currentId], typeof(Sprite));
		}

		/// <summary>
		/// Builds the type 0 description from the scaled limit. Language 8 (Turkish) gets its own
		/// wording; all other languages fall back to English.
		/// </summary>
		void SetType0Desc()
		{			
				int lsid = PlayerPrefs.GetInt("lisanid");
				switch(lsid) {
						case 8: 
						mods[currentId] = BCTextOfNumber(limits[currentId]) + " Skor Yap"; 
						break;

						default: 
						mods[currentId] = "Run " + BCTextOfNumber(limits[currentId]) + " Mills"; 
						break;
				}
		}

		/// <summary>
		/// Formats a count with commas between groups of three digits and pads the lower groups
		/// with leading zeros. Examples: 999 gives "999", 5007 gives "5,007" (remainder 7 becomes
		/// "007"), and 1234567 gives "1,234,567". Values of a billion or more keep the remaining
		/// quotient as the top group, so 1000000000 gives "1000,000,000". Values below 1000,
		/// including zero and negatives, are printed as they are.
		/// </summary>
		string BCTextOfNumber(int cnt)
		{
				
				string number = string.Empty;
				if(cnt < 1000) number = string.Empty + cnt;
				else if(cnt < 1000000)
				{
						int hnd = cnt % 1000;
						number = string.Empty + hnd;
						if(hnd < 10) number = "00" + hnd;
						else if(hnd < 100) number = "0" + hnd;
						hnd = cnt / 1000;
						number =  hnd + "," + number;
				}
				else if(cnt >= 1000000)
				{
						int hnd = cnt % 1000;
						number = string.Empty + hnd;
						if(hnd < 10) number = "00" + hnd;
						else if(hnd < 100) number = "0" + hnd;
						hnd = cnt / 1000;
						int md = hnd % 1000;
						if(md < 10) number = "00" + md + "," + number;
						else if(md < 100) number = "0" + md + "," + number;
						else number = md + "," + number;
						hnd = hnd / 1000;
						number = hnd + "," + number;
				}
				return number;
		}

		/// <summary>
		/// Splits data at each ';' and returns the third field as an int. Only text ending in a
		/// semicolon is stored, so anything after the last ';' is dropped. At most length fields
		/// fit; more separators index past parts. With fewer than three fields parts[2] stays null
		/// and int.Parse throws. Example: "x;y;4;" returns 4.
		/// </summary>
		int BCXFactorParse(string data, int length)
		{
				string[] parts = new string[length];
				int p = 0;
				string part = string.Empty;
				for(int i = 0; i < data.Length; i++)
				{
						if(!data.Substring(i, 1).Equals(";")) part += data.Substring(i, 1);
						else
						{
								parts[p] = part;
								part = string.Empty;
								p++;
						}
				}
				return int.Parse(parts[2]);
		}

		public void PressedPlayDown()
		{
				// The stored string is "description;limit;type;", for example "Run 1,500
				// Mills;1500;0;", so the description must not contain a semicolon.
				string myStr = mods[currentId] + ";" + limits[currentId] + ";" + types[currentId] + ";";
				PlayerPrefs.SetString("curmission", myStr);
				GoogleAnalytics.instance.LogScreen("MissionMode");
		}

		public void PressedPlayUp()
		{
				// Needs PressedPlayDown to have written "curmission" first, since that pref is the
				// mission that gets played.
				transform.root.SendMessage("PlayMissionMode");
		}

		public void CloseInfo()
		{
				GetComponent<Animator>().Play("goinfo");
		}

		/// <summary>
		/// Undoes ShowMissionInfo: tells each clone the panel closed, clears status and unlocks the
		/// scroller.
		/// </summary>
		public void CloseInfoUp()
		{
			teams[0].SendMessage("ClosedInfo");
			teams[1].SendMessage("ClosedInfo");
			teams[2].SendMessage("ClosedInfo");
			status = 0;
			transform.Find("scroller").GetComponent<ScrollRect>().enabled = true;
		}

		/// <summary>
		/// Reads the slot that SetFocId saved in "currfomiss", adds a SetTeam component to each
		/// clone and sets the group's x offset for that slot. Slots 0 to 35 put SetTeam1 on
		/// teams[1] and SetTeam2 on teams[2], while slots 36 to 53 swap those two. Slots 0 to 2
		/// share the offset 2784. A slot outside 0 to 53 adds nothing and leaves the group where it
		/// was.
		/// </summary>
		void SetFocusableId()
		{
				int pfId = PlayerPrefs.GetInt("currfomiss");
				switch( pfId )
				{
						case 0:
						case 1:
						case 2:
						{
								teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2784.0f, 0.0f);
						}	break;
				case 3:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2640.0f - 30.0f, 0.0f);
					} break;

				case 4:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2464.0f, 0.0f);
					} break;

				case 5:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2580.0f, 0.0f);
					} break;

				case 6:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2440.0f, 0.0f);
					} break;

				case 7:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2240.0f, 0.0f);
					} break;

				case 8:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2000.0f, 0.0f);
					} break;

				case 9:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(2000.0f, 0.0f);
					} break;

				case 10:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1900.0f, 0.0f);
					} break;

				case 11:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1680.0f, 0.0f);
					} break;

				case 12:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1600.0f, 0.0f);
					} break;

				case 13:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1760.0f, 0.0f);
					} break;

				case 14:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1660.0f, 0.0f);
					} break;
					
					case 15:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1460.0f, 0.0f);
					} break;

				case 16:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1280.0f, 0.0f);
					} break;


				case 17:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(1160.0f, 0.0f);
					} break;

				case 18:
					{
					teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(920.0f, 0.0f);
					} break;

				case 19:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(840.0f, 0.0f);
					} break;

				case 20:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(700.0f, 0.0f);
					} break;

				case 21:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(620.0f, 0.0f);
					} break;

				case 22:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(540.0f, 0.0f);
					} break;

				case 23:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(260.0f, 0.0f);
					} break;

				case 24:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(320.0f, 0.0f);
					} break;

				case 25:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(470.0f, 0.0f);
					} break;

				case 26:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(180.0f, 0.0f);
					} break;

				case 27:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-100.0f, 0.0f);
					} break;

				case 28:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-240.0f, 0.0f);
					} break;

				case 29:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-32.0f, 0.0f);
					} break;

				case 30:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-420.0f, 0.0f);
					} break;

				case 31:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-540.0f, 0.0f);
					} break;

				case 32:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-260.0f, 0.0f);
					} break;

				case 33:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-520.0f, 0.0f);
					} break;

				case 34:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
								groups.anchoredPosition = new Vector2(-740.0f, 0.0f);
					} break;

				case 35:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam1");
						teams[2].gameObject.AddComponent("SetTeam2");
							groups.anchoredPosition = new Vector2(-860.0f, 0.0f);
					} break;

				case 36:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(940.0f, 0.0f);
					} break;

				case 37:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(940.0f, 0.0f);
					} break;

				case 38:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(760.0f, 0.0f);
					} break;

				case 39:
					{
                   teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(840.0f - 20.0f, 0.0f);
					} break;

				case 40:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(720.0f, 0.0f);
					} break;

				case 41:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(530.0f, 0.0f);
					} break;

				case 42:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(316.0f + 84.0f, 0.0f);
					} break;

				case 43:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(260.0f, 0.0f);
					} break;

				case 44:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(220.0f, 0.0f);
					} break;

				case 45:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(160.0f, 0.0f);
					} break;

				case 46:
					{ 
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-60.0f, 0.0f);
					} break;

				case 47:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-310.0f, 0.0f);
					} break;

				case 48:
					{
                   teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-280.0f + 40, 0.0f);
					} break;

				case 49:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-60.0f , 0.0f);
					} break;

				case 50:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-280.0f - 40, 0.0f);
					} break;

				case 51:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-540.0f, 0.0f);
					} break;

				case 52:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-700.0f, 0.0f);
					} break;

				case 53:
					{
                    teams[0].gameObject.AddComponent("SetTeam0");
						teams[1].gameObject.AddComponent("SetTeam2");
						teams[2].gameObject.AddComponent("SetTeam1");
						groups.anchoredPosition = new Vector2(-860.0f, 0.0f);
					} break;
				}
				// Runs for every slot, so the clones always receive the mission type, even when no
				// component was added.
				SetMissionTypes(pfId);
		}



		/// <summary>
		/// Maps the mission index to one of 54 focus slots. Indices below 54 map to themselves.
		/// Higher indices cycle through slots 18 to 53 with a period of 36, so 54 maps to 36, 60 to
		/// 42 and 89 to 35.
		/// </summary>
		void SetFocId()
		{
				currentId = PlayerPrefs.GetInt("currmiss");
				int cmId = currentId % 54;

				if(currentId >= 54)
				{
						cmId = currentId % 36;
						cmId += 18;
				}
				else
				{
						cmId = currentId % 54;
				}
         
				if(currentId >= 36)
				{
						// From mission 36 on, the "left" image next to the clones is switched on;
						// it is never switched off here.
						teams[0].parent.Find("left").GetComponent<Image>().enabled = true;
				}

				// SetFocusableId reads the slot back from this pref rather than taking it as a
				// parameter, so it has to be saved first.
				PlayerPrefs.SetInt("currfomiss", cmId);
				SetFocusableId();
		}

		/// <summary>
		/// Sends the current mission's type code to each of the three clones through their
		/// SetParameters handler.
		/// </summary>
		void SetMissionTypes(int sid)
		{
				 teams[0].SendMessage("SetParameters", types[currentId]);
						teams[1].SendMessage("SetParameters", types[currentId]);
						teams[2].SendMessage("SetParameters", types[currentId]);
		}

		/// <summary>
		/// Sets the back label, the heading prefix and the play-button text for the language id in
		/// "lisanid", with ids that have no case of their own falling back to the default labels.
		/// The same id then picks the mission file in BCGetMissions.
		/// </summary>
		void SetLisan()
		{
				int lsid = PlayerPrefs.GetInt("lisanid");
				switch(lsid) {
				    case 5:
						infotag = new string[2];
						bactxt.text = "Costas";
						infotag[0] = "MISSÃO ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "INICIAR";
						break;

				     case 4:
						infotag = new string[2];
						bactxt.text = "Espalda";
						infotag[0] = "MISIÓN ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "COMIENZA";
						break;

				     case 8:
						infotag = new string[2];
						bactxt.text = "Geri";
						infotag[0] = "GÖREV ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "OYNA";
						break;
						
				     case 3:
						infotag = new string[2];
						bactxt.text = "Indietro";
						infotag[0] = "MISSIONE ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "COMINCIA";
						break;

					 case 9:
						infotag = new string[2];
						bactxt.text = "Pinnottu";
						infotag[0] = "MISSION ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "THUDANGUKA";
						break;

					 case 6:
						infotag = new string[2];
						bactxt.text = "पीछे";
						infotag[0] = "मिशन ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "प्रारंभ";
						break;

					 case 7:
						infotag = new string[2];
						bactxt.text = "Kembali";
						infotag[0] = "TUGAS ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "BERMAIN";
						break;

					 case 2:
						infotag = new string[2];
						bactxt.text = "Arrière";
						infotag[0] = "MISSION ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "COMMENCE";
						break;

					 case 10:
						infotag = new string[2];
						bactxt.text = "الى الخلف";
						infotag[0] = "مهمة ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "بداية";
						break;

					 case 1:
						infotag = new string[2];
						bactxt.text = "Zurück";
						infotag[0] = "MISSION ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "SPIELEN";
						break;

					default: 
				     infotag = new string[2];
						bactxt.text = "Home";
						infotag[0] = "MISSION ";
						tags[0].transform.parent.Find("play").Find("imge").Find("play").GetComponent<Text>().text = "PLAY";
				     break;
				}
				// Loading the missions last continues the setup chain, so currentId and the arrays
				// are ready before OnEnable calls iAchievements.
				BCGetMissions(lsid);
		}
}
