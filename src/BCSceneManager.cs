/*
 * Runs one scene's flow with two integers: sceneid, a state code, and gametype, the run type. UI
 * buttons call the public methods to start a free run or a mission run. Each start picks a start
 * area, hides the main canvas, plays the in-game animation and messages the home object. Crash and
 * completion reports store their int[] values and set sceneid to 8 or 9, which later decides which
 * end panel animates and receives those values. Level pieces are cloned ahead of the camera and
 * kept in arefs, and hupref carries the anchor position from one placement to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class BCSceneManager : MonoBehaviour {
	public RectTransform maincvs;
	public RectTransform ingacvs;
	public Transform myhome;
	public Transform finalcvs;
	public Transform mainroot;
	public Camera playcam;
	public Transform indoor;
	public Transform scndlab;
	public Transform hangar;
	public Transform gravity;
	public Transform hupper;
	public static float speedrate = 1f;
	/// <summary>
	/// State code: 0 on waking, 1 after the countdown, 2 missions, 4 select, 8 crashed, 9 mission
	/// completed. BCNoContinued and BCSendFValues branch on 8 and 9.
	/// </summary>
	int sceneid;
	int gametype;
	/// <summary>
	/// Paid continues taken in the current run, reset to 0 at each start; BCContinued sets the
	/// price from it.
	/// </summary>
	int givedgem;
	/// <summary>
	/// Anchor that the next piece is offset from; each placement step overwrites it with the piece
	/// it just made.
	/// </summary>
	Vector3 hupref;
	/// <summary>
	/// Pieces built for the coming stretch: slot 0 is a room, slot 1 the gravity piece in four-slot
	/// layouts, slot 2 a second room, and the last slot always the hupper clone.
	/// </summary>
	Transform[] arefs;
	/// <summary>
	/// Static, so the count survives level reloads within the running app.
	/// </summary>
	static int videoaddcc;
	int cstime;
	int[] values;
	/// <summary>
	/// Start area from XSetStartArea, one of 1 to 6 or the last saved area; public and static, so
	/// it is readable without an instance.
	/// </summary>
	public static int stareaid;

	void Awake() {
		// Update counts cstime down once per frame, so the frame rate sets how long that countdown
		// lasts.
		Application.targetFrameRate = 60;
		sceneid = 0;
	}

	void Start() {
		StartCoroutine(ShowAVideo());
	}

	IEnumerator ShowAVideo() {
		yield return new WaitForSeconds(2f);
		videoaddcc++;
		// The counter runs 1, 2, 3, and so on, so the ad is tried on the 1st, 4th, 7th start (1 %
		// 3 == 1, 4 % 3 == 1).
		if (videoaddcc % 3 == 1) {
			WatchVideo();
		}
	}

	void WatchVideo() {
		// An ad is shown only when Unity Ads reports one ready; otherwise this start skips it.
		if (Advertisement.IsReady()){
			Advertisement.Show();
		}
	}

	void Update () {
		switch (sceneid) {
		case 0:
			// The frame that brings cstime to zero switches to state 1, turns on the play camera
			// and builds the indoor start. A value of 0 or below leaves state 0 as it is.
			if (cstime > 0) {
				cstime -= 1;
				if (cstime == 0) {
					sceneid = 1;
					playcam.gameObject.SetActive(true);
					BCCreateInDoor();
				}
			}
			break;
		}
	}

	public void BCSetMissionsId() {
		sceneid = 2;
	}

	// free run
	public void BCPlayFree() {
		gametype = 1;
		givedgem = 0;
		// An empty curmission marks a free run; BCReplay checks it to choose whstty 1 rather than
		// 3.
		PlayerPrefs.SetString("curmission", string.Empty);
		XSetStartArea();
		maincvs.gameObject.SetActive(false);
		SetFreeIngCvs();
		myhome.SendMessage("XRunStart");
	}

	public void HNextAfterHupper() {
		hangar.gameObject.SetActive(true);
	}

	// mission run
	public void BCPlayMission() {
		gametype = 2;
		givedgem = 0;
		maincvs.gameObject.SetActive(false);
		XSetStartArea();
		BCSetIngCvs();
		myhome.SendMessage("XRunStart");
	}

	/// <summary>
	/// Reads the stored mission string, splits it on ';' and parses field 2. Values 1 to 6 load
	/// sprite misimage/&lt;n&gt; and show the mission panel; others leave it hidden. Example:
	/// "a;b;3;" gives field 2 = "3" and loads misimage/3.
	/// </summary>
	void BCSetIngCvs() {
		string pas = PlayerPrefs.GetString("curmission");
		string[] txtp = BCDataParse(pas, 3);
		int gn = int.Parse(txtp[2]);
		switch (gn) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
			ingacvs.Find("ingame").Find("mission").Find("imge").gameObject.GetComponent<Image>().sprite = 
				Resources.Load("misimage/"+gn, typeof(Sprite)) as Sprite;
			ingacvs.Find("ingame").Find("mission").gameObject.SetActive(true);
			break;
		}
		ingacvs.GetComponent<Animator>().Play("ingame");
	}

	void SetFreeIngCvs() {
		// With letstoevent at 1, a free run also shows the mission panel, using image 5.
		if (BCHomeArea.letstoevent == 1) {
			ingacvs.Find("ingame").Find("mission").Find("imge").gameObject.GetComponent<Image>().sprite = 
				Resources.Load("misimage/"+5, typeof(Sprite)) as Sprite;
			ingacvs.Find("ingame").Find("mission").gameObject.SetActive(true);
		}
		ingacvs.GetComponent<Animator>().Play("ingame");
	}

	/// <summary>
	/// Keeps the run's result numbers for BCSendFValues and sets state 8, so the end screens treat
	/// the run as failed.
	/// </summary>
	public void BCRunnerCrashed(int[] value) {
		ingacvs.GetComponent<Animator>().Play("continue");
		sceneid = 8;
		values = value;
	}

	/// <summary>
	/// Any gametype other than 2 plays the gamescore panel. Mission runs play missionfail in state
	/// 8 or missioncom in state 9, and do nothing in any other state.
	/// </summary>
	public void BCNoContinued() {
		switch (gametype) {
		default:
			ingacvs.gameObject.SetActive(false);
			playcam.enabled = false;
			finalcvs.GetComponent<Animator>().Play("gamescore");
			break;
		case 2:
			switch (sceneid) {
			case 8:
				ingacvs.gameObject.SetActive(false);
				playcam.enabled = false;
				finalcvs.GetComponent<Animator>().Play("missionfail");
				break;
			case 9:
				ingacvs.gameObject.SetActive(false);
				playcam.enabled = false;
				finalcvs.GetComponent<Animator>().Play("missioncom");
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Uses the same gametype and state choice as BCNoContinued, so the panel that animates is the
	/// one that gets the values.
	/// </summary>
	public void BCSendFValues() {
		switch (gametype) {
		default:
			finalcvs.Find("GameScore").SendMessage("BCSetValues", values);
			break;
		case 2:
			switch (sceneid) {
			case 8:
				finalcvs.Find("MissionFailed").SendMessage("BCSetValues", values);
				break;
			case 9:
				finalcvs.Find("MissionCom").SendMessage("BCSetValues", values);
				break;
			}
			break;
		}
	}

	public void BCMissCompleted(int[] pms) {
		values = pms;
		// State 9 is set before the coroutine, so BCNoContinued, called 4.4 seconds later, picks
		// the mission-complete panel.
		sceneid = 9;
		ingacvs.GetComponent<Animator>().Play("complete");	
		StartCoroutine(BCGoCompleted());
	}

	public IEnumerator BCGoCompleted() {
		yield return new WaitForSeconds(4f);
		ingacvs.SendMessage("DisplayAds");
		yield return new WaitForSeconds(0.4f);	
		BCNoContinued();
	}

	public void BCHome() {
		PlayerPrefs.SetInt("whstty", 0);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void BCReplay() {
		string pas = PlayerPrefs.GetString("curmission");
		// Keeps the run type across the reload: whstty 1 after a free run, 3 after a mission.
		// XSetStartArea treats 3 as reuse the last area.
		if (pas.Equals(string.Empty)) {
			PlayerPrefs.SetInt("whstty", 1);
		} else {
			PlayerPrefs.SetInt("whstty", 3);
		}
		Application.LoadLevel(Application.loadedLevel);
	}

	public void BCNextOfMiss() {
		PlayerPrefs.SetInt("whstty", 2);
		Application.LoadLevel(Application.loadedLevel);
	}

	void BCCreateInDoor() {
		// Puts the main root at a fixed start point before turning on the indoor and messaging it
		// and the root to set up.
		mainroot.position = new Vector3(0f, 16f, -1280f);
		indoor.gameObject.SetActive(true);
		indoor.SendMessage("BCCreateAO");
		mainroot.SendMessage("BCSetRun");
	}

	public void BCContinued() {
		// Continues get dearer: the 1st costs 1 gem, the 2nd 2, the 3rd 4, and there is no 4th.
		// Example: with gemcnt 3 and givedgem 1, 2 gems are taken, leaving 1, and givedgem becomes
		// 2. The next try needs 4 and does nothing.
		if (givedgem < 3) {
			int gcnt = PlayerPrefs.GetInt("gemcnt");
			int paid = 0;
			switch (givedgem) {
			case 0:
				if (gcnt >= 1) {
				gcnt -= 1;
				paid = 1;
				}
				break;
			case 1:
				if (gcnt >= 2) {
				gcnt -= 2;
				paid = 1;
				}
				break;
			case 2:
				if (gcnt >= 4) {
				gcnt -= 4;
				paid = 1;
				}
				break;
			}
			// Only a successful payment saves the new gem count, resumes play and counts the
			// continue; a short balance changes nothing.
			if (paid == 1) {
				PlayerPrefs.SetInt("gemcnt", gcnt);
				ingacvs.GetComponent<Animator>().Play("ingame");
				mainroot.SendMessage("BCGoAhead");
				givedgem++;
			}
		}
	}

	/// <summary>
	/// Resumes like a paid continue, but charges no gems and leaves givedgem unchanged.
	/// </summary>
	public void RunAfterWatched() {
		ingacvs.GetComponent<Animator>().Play("ingame");
		mainroot.SendMessage("BCGoAhead");
	}

	public void BCConCnt() {
		ingacvs.Find("continue").gameObject.SendMessage("BCWriteGem", givedgem);
	}
		
	public void BCCSelect() {
		sceneid = 4;
	}

	public void BCHomeOfCS() {
		sceneid = 0;
	}

	public void BCPlayOfSelect() {
		mainroot.gameObject.SetActive(true);
		BCPlayFree();
	}

	public void BCPaused() {
		mainroot.SendMessage("GamePaused");
		ingacvs.GetComponent<Animator>().Play("paused");
}

	public void BCNoPaused() {
		mainroot.SendMessage("GameNoPaused");
		ingacvs.GetComponent<Animator>().Play("ingame");
	}

	public void TakePauseData() {
		mainroot.SendMessage("TakePauseData");
	}

	public void BCPausedValues(int[] values) {
		// Turns the paused panel on before messaging it, since SendMessage does not reach scripts
		// on an inactive object.
		if (!ingacvs.Find("paused").gameObject.activeSelf) {
			ingacvs.Find("paused").gameObject.SetActive(true);
		}
		ingacvs.Find("paused").SendMessage("FillPauseScene", values);
	}

	/// <summary>
	/// Splits data on ';' into a fixed array of length slots. A field is stored only when its
	/// closing ';' is reached, so text after the last ';' is dropped and unfilled slots stay null.
	/// Example: "x;y;2;" with length 3 gives {"x","y","2"}.
	/// </summary>
	string[] BCDataParse(string data, int length) {
		string[] rest = new string[length];
		int cnt = 0;
		string txt = string.Empty;
		for (int i = 0;i < data.Length;i++) {
			if (!data.Substring(i, 1).Equals(";")) {
				txt += data.Substring(i, 1);
			} else {
				rest[cnt] = txt;
				txt = string.Empty;
				cnt++;
			}
		}
		return rest;
	}

	/// <summary>
	/// Builds the next stretch from the stored aret code, then saves the code for the next call. 0
	/// leads to 3; 1 to one of 2 to 5; 2 and 3 to 4 or 5; 4 and 5 to 0 or 1. Random.Range on ints
	/// excludes its upper bound. Any other code builds nothing.
	/// </summary>
	public void BCOnDown() {
		int br = PlayerPrefs.GetInt("aret");
		float cpz = Camera.main.transform.position.z;
		switch (br) {
		case 0:
			arefs = new Transform[4];
			BCCopyIndoor();
			BCFirstScndLab(1);
			// The hupper argument follows the room placed last (0 after indoor, 1 after scndlab),
			// because its offsets apply to the hupref that room left.
			BCEnableHupper(1);
			br = 3;
			PlayerPrefs.SetInt("aret", br);
			break;
		case 1:
			arefs = new Transform[4];
			BCCopyScndLab();
			BCFirstIndoor(1);
			BCEnableHupper(0);
			br = Random.Range(2,6);
			PlayerPrefs.SetInt("aret", br);
			break;
		case 2:
			arefs = new Transform[2];
			BCFirstIndoor(0);
			BCEnableHupper(0);
			br = Random.Range(4,6);
			PlayerPrefs.SetInt("aret", br);
			break;
		case 3:
			arefs = new Transform[2];
			BCFirstScndLab(0);
			BCEnableHupper(1);
			br = Random.Range(4,6);
			PlayerPrefs.SetInt("aret", br);
			break;
		case 4:
			arefs = new Transform[4];
			BCCopyIndoor();
			BCFirstIndoor(1);
			BCEnableHupper(0);
			br = Random.Range(0,2);
			PlayerPrefs.SetInt("aret", br);
			break;
		case 5:
			arefs = new Transform[4];
			BCCopyScndLab();
			BCFirstScndLab(1);
			BCEnableHupper(1);
			br = Random.Range(0,2);
			PlayerPrefs.SetInt("aret", br);
			break;
		}
		StartCoroutine(DisableHangar());
	}

	/// <summary>
	/// Clones hupper at scale 24 and offsets it from hupref: nd 0 adds (0, 121.6, 35455), nd 1 adds
	/// (0, 66, 32362). Other nd values leave the clone at the origin without activating it. The
	/// clone goes in the last arefs slot, so arefs must be allocated first.
	/// </summary>
	public void BCEnableHupper(int nd) {
		Transform dhp = GameObject.Instantiate(hupper, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		dhp.localRotation = hupper.localRotation;
		dhp.localScale = new Vector3(24f, 24f, 24f);
		switch (nd) {
		case 0:
			Vector3 gpos = hupref;
			gpos.y += 121.6f;
			gpos.z += 35455f;
			dhp.localPosition = gpos;
			dhp.gameObject.SetActive(true);
			break;
		case 1:
			gpos = hupref;
			gpos.y += 66f;
			gpos.z += 32362f;
			dhp.localPosition = gpos;
			dhp.gameObject.SetActive(true);
			break;
		}
		arefs[arefs.Length - 1] = dhp;
	}

	IEnumerator DisableHangar() {
		yield return new WaitForSeconds(8f);
		hangar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Places an indoor clone 2268 ahead of the camera's z, then a gravity clone offset (0, 60,
	/// 35432) from it, in slots 0 and 1. The clones have no parent, so localPosition equals the
	/// world position just set. hupref ends on the gravity clone.
	/// </summary>
	void BCCopyIndoor() {
		Transform cin = GameObject.Instantiate(indoor, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = Camera.main.transform.position.z;
		cpz += 2268f;
		cin.position = new Vector3(1024f, -1020.6f, cpz);
		cin.localRotation = indoor.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		Vector3 gpos = cin.localPosition;
		gpos.y += 60f;
		gpos.z += 35432f;
		Transform cgv = GameObject.Instantiate(gravity, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		cgv.localPosition = gpos;
		cgv.localRotation = gravity.localRotation;
		cgv.localScale = new Vector3(1f, 1f, 1f);
		cgv.gameObject.SetActive(true);
		arefs[1] = cgv;
		hupref = cgv.localPosition;
	}

	/// <summary>
	/// Same pattern as BCCopyIndoor for scndlab: 822 ahead of the camera, gravity offset (0, 7,
	/// 32338).
	/// </summary>
	void BCCopyScndLab() {
		Transform cin = GameObject.Instantiate(scndlab, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = Camera.main.transform.position.z;
		cpz += 822f;
		cin.position = new Vector3(1024f, -969f, cpz);
		cin.localRotation = scndlab.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		Vector3 gpos = cin.localPosition;
		gpos.y += 7f;
		gpos.z += 32338f;
		Transform cgv = GameObject.Instantiate(gravity, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		cgv.localPosition = gpos;
		cgv.localRotation = gravity.localRotation;
		cgv.localScale = new Vector3(1f, 1f, 1f);
		cgv.gameObject.SetActive(true);
		arefs[1] = cgv;
		hupref = cgv.localPosition;
	}

	/// <summary>
	/// nd 0 puts the room 2268 ahead of the camera in slot 0. nd 1 chains it from hupref, 62 lower
	/// and 26184 further on, in slot 2 when arefs has one. Example: after BCCopyIndoor with camera
	/// z 0, the gravity piece is at (1024, -960.6, 37700), so this room lands at (1024, -1022.6,
	/// 63884).
	/// </summary>
	void BCFirstIndoor(int nd) {
		Transform cin = GameObject.Instantiate(indoor, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		switch (nd) {
		case 0:
			float cpz = Camera.main.transform.position.z;
			cpz += 2268f;
			cin.position = new Vector3(1024f, -1020.6f, cpz);
			cin.localRotation = indoor.localRotation;
			cin.localScale = new Vector3(1f, 1f, 1f);
			cin.gameObject.SetActive(true);
			arefs[0] = cin;
			break;
		case 1:
			Vector3 gpos = hupref;
			gpos.y -= 62f;
			gpos.z += 26184f;
			cin.position = gpos;
			cin.localRotation = indoor.localRotation;
			cin.localScale = new Vector3(1f, 1f, 1f);
			cin.gameObject.SetActive(true);
			if (arefs.Length > 2) {
				arefs[2] = cin;
			}
			break;
		}
		hupref = cin.localPosition;
	}

	/// <summary>
	/// nd 0 puts the room 822 ahead of the camera in slot 0. nd 1 chains it 10 lower and 24740
	/// further on from hupref, in slot 2 when present. hupref then moves to this room.
	/// </summary>
	void BCFirstScndLab(int nd) {
		Transform cin = GameObject.Instantiate(scndlab, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		switch (nd) {
		case 0:
			float cpz = Camera.main.transform.position.z;
			cpz += 822f;
			cin.position = new Vector3(1024f, -969f, cpz);
			cin.localRotation = scndlab.localRotation;
			cin.localScale = new Vector3(1f, 1f, 1f);
			cin.gameObject.SetActive(true);
			arefs[0] = cin;
			break;
		case 1:
			Vector3 gpos = hupref;
			gpos.y -= 10f;
			gpos.z += 24740f;
			cin.localPosition = gpos;
			cin.localRotation = scndlab.localRotation;
			cin.localScale = new Vector3(1f, 1f, 1f);
			cin.gameObject.SetActive(true);
			if (arefs.Length > 2) {
				arefs[2] = cin;
			}
			break;
		}
		hupref = cin.localPosition;
	}

	/// <summary>
	/// Destroys every tracked piece at once except the last slot, the hupper clone, which goes
	/// after 4 seconds, then drops the array. arefs must be set with every slot filled.
	/// </summary>
	public void ClearArefs() {
		for (int i = 0;i < arefs.Length - 1;i++) {
			Destroy(arefs[i].gameObject);
		}
		Destroy(arefs[arefs.Length - 1].gameObject, 4f);
		arefs = null;
	}

	public void BCSendTutUi() {
		maincvs.gameObject.SetActive(false);
		mainroot.SendMessage("BCTakeUi", ingacvs);
	}

	public void BCSendRmngr() {
		mainroot.SendMessage("BCSetChilds", ingacvs);
	}

	/// <summary>
	/// Like BCPlayFree, but whstty is written as 0 before XSetStartArea reads it, and the home
	/// object gets SetNowStart instead of XRunStart.
	/// </summary>
	public void BCPlayJust() {
		PlayerPrefs.SetInt("whstty", 0);
		gametype = 1;
		givedgem = 0;
		PlayerPrefs.SetString("curmission", string.Empty);
		maincvs.gameObject.SetActive(false);
		XSetStartArea();
		SetFreeIngCvs();
		myhome.SendMessage("SetNowStart");
	}

	public void BCJustMission() {
		gametype = 2;
		givedgem = 0;
		maincvs.gameObject.SetActive(false);
		XSetStartArea();
		BCSetIngCvs();
		// whstty is reset only after XSetStartArea has read it, so a replay value of 3 still
		// restarts in the last area.
		PlayerPrefs.SetInt("whstty", 0);
		myhome.SendMessage("SetNowStart");
	}

	public void ShowGravityTurorial() {
		ingacvs.SendMessage("ShowGravityTurorial");
	}

	public void EndGravityTurorial() {
		mainroot.SendMessage("EndGravityTurorial");		
	}

	public void GravitutyCheckLevel() {
		ingacvs.SendMessage("GravitutyCheckLevel");
	}

	public void CheckedGraZoTu() {
		mainroot.SendMessage("CheckedGraZoTu");
	}

	public void CheckedGraZoVer() {
		mainroot.SendMessage("CheckedGraZoVer");
	}

	public void GravitutyHok() {
		ingacvs.SendMessage("GravitutyHok");
	}

	public void GravitutyVok() {
		ingacvs.SendMessage("GravitutyVok");
	}


	public void BCSetRushArea() {
		XSetStartArea();
	}

	/// <summary>
	/// Picks the area from the last one in xicharea: 1 gives 3 or 4; 2 gives 1, 5 or 6; 3 gives 1
	/// or 6; 4 gives 1 or 5; anything else gives 1. A replay (whstty 3) or tutype below 1 keeps the
	/// last area instead. The result is saved back as the new last area.
	/// </summary>
	void XSetStartArea() {
		int lastarea = PlayerPrefs.GetInt("xicharea");
		switch (lastarea) {
		case 1:
			stareaid = Random.Range(3, 5);
			break;
		case 2:
			stareaid = Random.Range(4, 7);
			if (stareaid == 4) {
				stareaid = 1;
			}
			break;
		case 3:
			stareaid = Random.Range(1, 3);
			if (stareaid == 2) {
				stareaid = 6;
			}
			break;
		case 4:
			stareaid = Random.Range(1, 3);
			if (stareaid == 2) {
				stareaid = 5;
			}
			break;
		default:
			stareaid = 1;
			break;
		}
		int whsty = PlayerPrefs.GetInt("whstty");
		if (whsty == 3 || 
			PlayerPrefs.GetInt("tutype") < 1) {
			stareaid = lastarea;
		}
		// Areas 1, 2 and unknown ids use the hangar start at (1024, -8, 256). Areas 3 and 4 place
		// one room and a hupper. Areas 5 and 6 match BCOnDown codes 0 and 1: room, gravity piece,
		// second room of the other kind, and hupper.
		switch (stareaid) {
		case 1:
			hangar.gameObject.SetActive(true);
			BCHomeArea.xrunpos = new Vector3(1024f, -8f, 256f);
			break;
		case 2:
			hangar.gameObject.SetActive(true);
			BCHomeArea.xrunpos = new Vector3(1024f, -8f, 256f);
			break;
		case 3:
			StartIndoor();
			BCEnableHupper(0);
			break;
		case 4:
			StartScndLab();
			BCEnableHupper(1);
			break;
		case 5:
			StartCopyIndoor();
			BCFirstScndLab(1);
			BCEnableHupper(1);
			break;
		case 6:
			StartCoScndLab();
			BCFirstIndoor(1);
			BCEnableHupper(0);
			break;
		default:
			hangar.gameObject.SetActive(true);
			BCHomeArea.xrunpos = new Vector3(1024f, -8f, 256f);
			break;
		}

		PlayerPrefs.SetInt("xicharea", stareaid);
	}

	/// <summary>
	/// Places the room as BCFirstIndoor(0) does but measured from z 0, so it sits at z 2268.
	/// Allocates two slots, leaving slot 1 for the hupper XSetStartArea adds next.
	/// </summary>
	void StartIndoor() {
		arefs = new Transform[2];
		Transform cin = GameObject.Instantiate(indoor, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = 0f;
		cpz += 2268f;
		cin.position = new Vector3(1024f, -1020.6f, cpz);
		cin.localRotation = indoor.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		BCHomeArea.xrunpos = new Vector3(1024f, -980f, 256f);
		hupref = cin.localPosition;
	}

	/// <summary>
	/// Four-slot start: indoor at z 2268 plus a gravity piece offset (0, 60, 35432), at z 37700.
	/// hupref ends on the gravity piece for the second room to chain from.
	/// </summary>
	void StartCopyIndoor() {
		arefs = new Transform[4];
		Transform cin = GameObject.Instantiate(indoor, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = 0f;
		cpz += 2268f;
		cin.position = new Vector3(1024f, -1020.6f, cpz);
		cin.localRotation = indoor.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		Vector3 gpos = cin.localPosition;
		gpos.y += 60f;
		gpos.z += 35432f;
		Transform cgv = GameObject.Instantiate(gravity, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		cgv.localPosition = gpos;
		cgv.localRotation = gravity.localRotation;
		cgv.localScale = new Vector3(1f, 1f, 1f);
		cgv.gameObject.SetActive(true);
		arefs[1] = cgv;
		BCHomeArea.xrunpos = new Vector3(1024f, -960f, 256f);
		hupref = cgv.localPosition;
	}

	/// <summary>
	/// scndlab at z 822 from the origin, two slots, runner start at (1024, -960, 320).
	/// </summary>
	void StartScndLab() {
		arefs = new Transform[2];
		Transform cin = GameObject.Instantiate(scndlab, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = 0f;
		cpz += 822f;
		cin.position = new Vector3(1024f, -969f, cpz);
		cin.localRotation = scndlab.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		BCHomeArea.xrunpos = new Vector3(1024f, -960f, 320f);
		hupref = cin.localPosition;
	}

	/// <summary>
	/// Four-slot scndlab start: gravity piece offset (0, 7, 32338), so at z 33160; hupref ends
	/// there.
	/// </summary>
	void StartCoScndLab() {
		arefs = new Transform[4];
		Transform cin = GameObject.Instantiate(scndlab, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		float cpz = 0f;
		cpz += 822f;
		cin.position = new Vector3(1024f, -969f, cpz);
		cin.localRotation = scndlab.localRotation;
		cin.localScale = new Vector3(1f, 1f, 1f);
		cin.gameObject.SetActive(true);
		arefs[0] = cin;
		Vector3 gpos = cin.localPosition;
		gpos.y += 7f;
		gpos.z += 32338f;
		Transform cgv = GameObject.Instantiate(gravity, new Vector3(0f, 0f, 0f), Quaternion.identity) as Transform;
		cgv.localPosition = gpos;
		cgv.localRotation = gravity.localRotation;
		cgv.localScale = new Vector3(1f, 1f, 1f);
		cgv.gameObject.SetActive(true);
		arefs[1] = cgv;
		BCHomeArea.xrunpos = new Vector3(1024f, -960f, 320f);
		hupref = cgv.localPosition;
	}
}
