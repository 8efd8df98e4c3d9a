/*
 * Sets up the main menu scene at launch and moves it between its home, mission and character
 * panels, handing each game mode off to the manager object through SendMessage. Start writes
 * default saved values on a first launch, then reads the saved "tutype" and "whstty" keys to
 * choose a path: the tutorial run, a direct return to mission or free play, the mission panel, or
 * the home panel. Several paths build the on-screen runner the same way: they clone the prefab for
 * the saved "curcarId" from fusion/players, move the defrun placeholder's shadow, body and smoke
 * onto the clone, and then destroy defrun, so these builders expect to run once per scene load.
 * The static xrunpos is where XRunStart places mainroot, and letstoevent holds the event type
 * chosen before free play, reset to 0 on the home panel.
 */
using UnityEngine;
using System.Collections;
public class BCHomeArea : MonoBehaviour {
	/// <summary>
	/// Target of every SendMessage that starts a mode or refreshes goals; it must have receivers
	/// for those method names.
	/// </summary>
	public Transform manager;
	public Transform mainroot;
	public Transform ehead;
	public Camera charcamera;
	public Light charlight;
	public Transform defrun;
	public Canvas maincvs;
	/// <summary>
	/// Current panel: 0 home, 2 mission, 3 characters; this class only writes it.
	/// </summary>
	private int sceneid;
	/// <summary>
	/// The placeholder's shadow after it has been moved onto the cloned runner; the tutorial and
	/// XRunStart enable and position its renderer.
	/// </summary>
	private Transform realshadow;
	/// <summary>
	/// Tutorial clone kept so BCSetTuiArea can show its surface again after setup.
	/// </summary>
	private Transform refrush;
	public static Vector3 xrunpos;
	public static int letstoevent;
	
	void Start()
    {
        // Defaults are written before WhichStarter so a first launch has its saved keys in place
        // before any path reads them.
        BCDefaultData();

        //Collect Memory
        System.GC.Collect();

		WhichStarter();
		
		// Analytics is logged only when its singleton exists, so the scene also runs without it.
		if (GoogleAnalytics.instance != null)
			GoogleAnalytics.instance.LogScreen("MainScreen");
	}
	void WhichStarter()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch always takes the
		// tutorial branch.
		int tuCon=PlayerPrefs.GetInt("tutype");
		if(tuCon<1)//normally
		{BCTutorialArea();}
		else //become from tut or gamescreen or interstitial
		{
			// 3 and 1 go straight back into mission or free play, 2 builds the runner and opens
			// the mission panel, and any other value, 0 included, shows the home panel.
			int whstCon=PlayerPrefs.GetInt("whstty");
			switch(whstCon)
			{
				case 3:
					//become from mission mode
					Destroy(ehead.gameObject);
					manager.SendMessage("BCJustMission");
				break;
				case 2:
					//become from tutorial mode ,next time to mission mode
					SetNextMission();
				break;
				case 1:
					//become from free game
					Destroy(ehead.gameObject);
					manager.SendMessage("BCPlayJust");
				break;
				default:
					BCHomeActive();
				break;
			}
		}
	}
	void BCDefaultData()
	{
		// "saved" stays 0 until SaveCharParams sets it to 1, so this block runs only on a launch
		// with no saved data.
		int savecon=PlayerPrefs.GetInt("saved");
		if(savecon==0)
		{
            //language select init need
            SetLocalLanguage();

            PlayerPrefs.SetInt("isocnt",0);
			PlayerPrefs.SetInt("gemcnt",0);

            //spin token
            PlayerPrefs.SetInt("spintoken", 0);

            //volume
            PlayerPrefs.SetFloat("muvol",0.5f);
			PlayerPrefs.SetFloat("sfxvol",0.5f);

            // Day of year, 1 to 366, stored as the starting value for the "dailyfd" key.
            PlayerPrefs.SetInt("dailyfd", System.DateTime.Now.DayOfYear);

            SaveCharParams();
		}
	}
	void SaveCharParams()
	{
		//mult isoren gemren totmil mulcoid
        PlayerPrefs.SetString("character0", "EAGLE HEAD;0;1;1;0;0;0;1;");
		PlayerPrefs.SetString("character1","COBRA MAC;60000;1;0;0;0;0;0;");
		PlayerPrefs.SetString("character2","SHADOW NINJA;125000;1;0;0;0;0;0;");
		PlayerPrefs.SetString("character3","TURBO MAN;175000;1;0;0;0;0;0;");
		PlayerPrefs.SetString("character4","FILINTA;200000;1;0;0;0;0;0;");
        PlayerPrefs.SetString("character5","BLACK AGENT;230000;1;0;0;0;0;0;");
        PlayerPrefs.SetString("character6", "SPARTAN HAMMER;300000;1;0;0;0;0;0;");

        // Marking the data as saved stops BCDefaultData from overwriting progress on later
        // launches.
        PlayerPrefs.SetInt("saved",1);
	}
    void SetLocalLanguage()
    {
        // Maps the system language to a numeric id; ids 6 and 9 are not assigned here, and any
        // unlisted language stores 0.
        if (Application.systemLanguage == SystemLanguage.English)
        {
            PlayerPrefs.SetInt("lisanid", 1);
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            PlayerPrefs.SetInt("lisanid", 2);
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            PlayerPrefs.SetInt("lisanid", 3);
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            PlayerPrefs.SetInt("lisanid", 4);
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            PlayerPrefs.SetInt("lisanid", 5);
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            PlayerPrefs.SetInt("lisanid", 7);
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            PlayerPrefs.SetInt("lisanid", 8);
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            PlayerPrefs.SetInt("lisanid", 10);
        }
        else
        {
            PlayerPrefs.SetInt("lisanid", 0);
        }
    }
	public void BCHomeActive()
	{
        // The runner clone must be in place before SetSpecificParam poses mainroot and the light
        // for the same curcarId.
        BCSetMainrootCha();

        SetSpecificParam();

        base.transform.Find("home").gameObject.SetActive(true);
        // The home panel is active again, so the panel id goes back to 0.
        sceneid = 0;
        maincvs.gameObject.SetActive(true);

        manager.SendMessage("BCCheckDailyGoals");

        // Cleared so no event type from an earlier choice carries into the next free game.
        letstoevent = 0;
    }
    IEnumerator MorEff()
    {
        // Coroutine: activates the flame child under home/campoint one second after it is started.
        yield return new WaitForSeconds(1);
        base.transform.Find("home").Find("campoint").Find("flame").gameObject.SetActive(true);
    }
    //***free game
    public void BCGameActive()
	{
		// The mode is started by message before ehead is destroyed and memory is collected.
		manager.SendMessage("BCPlayFree");
		Destroy(ehead.gameObject);
		System.GC.Collect();

		if (GoogleAnalytics.instance != null)
			GoogleAnalytics.instance.LogScreen("FreeMode");
	}

    //***mission
    public void PressedMissionMode()
    {
        mainroot.gameObject.SetActive(false);
        // The canvas stays active and only plays its "noshow" animation, which BCHomeOfMMode uses
        // to tell how the mission panel was reached.
        maincvs.GetComponent<Animator>().Play("noshow");

        base.transform.Find("home").gameObject.SetActive(false);

        base.transform.Find("mission").gameObject.SetActive(true);
        sceneid=2;
    }
    public void BCHomeOfMMode()
    {
        // In this class the canvas is switched on only by BCHomeActive and by this branch, so an
        // inactive canvas means the mission panel was opened without going home first, as on the
        // SetNextMission path at startup.
        if (!maincvs.gameObject.activeSelf)
        {
            // Pose and light here match SetSpecificParam's default case whatever curcarId is
            // saved, for example Y rotation 14 and intensity 0.3.
            mainroot.localPosition = new Vector3(2078, 1024, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 14, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.3f;
            mainroot.gameObject.SetActive(true);

            base.transform.Find("mission").gameObject.SetActive(false);
            base.transform.Find("home").gameObject.SetActive(true);

            sceneid = 0;
            maincvs.gameObject.SetActive(true);

            manager.SendMessage("BCCheckDailyGoals");
        }
        else
        {
            // Canvas already up: only the panels are swapped back, and "rehome" is played to undo
            // "noshow".
            mainroot.gameObject.SetActive(true);

            base.transform.Find("home").gameObject.SetActive(true);
            base.transform.Find("mission").gameObject.SetActive(false);
            maincvs.GetComponent<Animator>().Play("rehome");

            sceneid = 0;
        }
    }
    void BCSetLightAngle()
    {
        // Light direction and strength for the running view, chosen by character; 6 and 4 share
        // the default direction but use 0.2 and 0.3 in place of 0.5.
        int curcarCon=PlayerPrefs.GetInt("curcarId");
        switch(curcarCon)
        {
            case 6:
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(new Vector3(30,135,0));
                charlight.light.intensity = 0.2f;
            break;
            case 3:
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(new Vector3(0, 210, 0));
                charlight.light.intensity = 0.4f;
            break;
            case 2:
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(new Vector3(30, 170, 0));
                charlight.light.intensity = 0.25f;
            break;
                case 4:
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(new Vector3(30,135,0));
                charlight.light.intensity = 0.3f;
                break;
            default:
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(new Vector3(30, 135, 0));
                charlight.light.intensity = 0.5f;
            break;
        }
    }
    public void BCChracacters()
	{
		mainroot.gameObject.SetActive(false);

		base.transform.Find("home").gameObject.SetActive(false);
		
		// fusion is activated before its players child is told to reset its scene.
		base.transform.Find("fusion").gameObject.SetActive(true);
		
		base.transform.Find("fusion").Find("players").SendMessage("SetDefaultScene");
		
		// Character panel id.
		sceneid=3;
	}
	public void BCHomeOfCharacters()
	{
		mainroot.gameObject.SetActive(true);
		
		base.transform.Find("fusion").gameObject.SetActive(false);
		
		base.transform.Find("home").gameObject.SetActive(true);

        maincvs.GetComponent<Animator>().Play("rehome");
		
		sceneid=0;

        // Poses mainroot and the light again for whatever curcarId is saved now.
        SetSpecificParam();
	}
    void BCSetMainrootCha()
    {
        Transform sheader = base.transform.Find("fusion").Find("players");
        int curCon = PlayerPrefs.GetInt("curcarId");
        // The prefab child is found by the id's decimal text, so curcarId 3 looks up "3", and a
        // missing key gives 0, which looks up "0".
        GameObject hcharea = Instantiate(sheader.Find("" + curCon).gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Transform hocha = hcharea.transform;

        // The clone's own shadow is dropped; the placeholder's shadow is reused in its place.
        Destroy(hocha.Find("shadow").gameObject);

        // Copying the local transform puts the clone exactly where defrun stood under the same
        // parent.
        hocha.parent = defrun.parent;
        hocha.localPosition = defrun.localPosition;
        hocha.localRotation = defrun.localRotation;
        hocha.localScale = defrun.localScale;

        realshadow = defrun.Find("shadow");
        realshadow.parent = hocha;

        // Body and smoke are reparented before defrun is destroyed, so they survive that destroy.
        defrun.Find("body").parent = hocha;
        defrun.Find("smoke").parent = hocha;

        hocha.gameObject.AddComponent("BCCharacterAnims");

        // Taking the placeholder's name lets later Find calls by that name reach the clone.
        hocha.name = defrun.name;

        Destroy(defrun.gameObject);
        // Prefab children may be stored inactive, so the clone is switched on here.
        if (!hocha.gameObject.activeSelf)
        { hocha.gameObject.SetActive(true); }
    }
    public void PlayMissionMode()
    {
        // Leaving the mission panel for play, so the panel id returns to 0.
        mainroot.gameObject.SetActive(true);

        base.transform.Find("mission").gameObject.SetActive(false);
        sceneid = 0;

        MissGameActive();
    }
    //***Mission Game
    public void MissGameActive()
    {
        manager.SendMessage("BCPlayMission");
        // The mission starts by message before ehead is removed, in the same order as
        // BCGameActive.
        Destroy(ehead.gameObject);
        System.GC.Collect();
    }
    //***Tuto
    void SetNowStart()
    {
        // The same runner swap as BCSetMainrootCha, except that the animation component is added
        // after activation and the run starts from a coroutine.
        charcamera.enabled = false;

        Transform sheader = base.transform.Find("fusion").Find("players");
        int curCon = PlayerPrefs.GetInt("curcarId");
        GameObject hcharea = Instantiate(sheader.Find("" + curCon).gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Transform hocha = hcharea.transform;

        Destroy(hocha.Find("shadow").gameObject);

        hocha.parent = defrun.parent;
        hocha.localPosition = defrun.localPosition;
        hocha.localRotation = defrun.localRotation;
        hocha.localScale = defrun.localScale;

        realshadow = defrun.Find("shadow");
        realshadow.parent = hocha;

        defrun.Find("body").parent = hocha;
        defrun.Find("smoke").parent = hocha;

        hocha.name = defrun.name;

        Destroy(defrun.gameObject);
        if (!hocha.gameObject.activeSelf)
        { hocha.gameObject.SetActive(true); }

        hocha.gameObject.AddComponent("BCCharacterAnims");

        StartCoroutine(NowGoGoGo());
    }
    IEnumerator NowGoGoGo()
    {
        System.GC.Collect();
        // Waiting past the end of the frame lets the Destroy of defrun take effect before
        // XRunStart repositions the scene.
        yield return new WaitForSeconds(0.01f);
        XRunStart();
    }
    void SetNextMission()
    {
        // Builds the runner as BCSetMainrootCha does and then opens the mission panel without
        // passing through home, which leaves maincvs inactive unless something else turned it on.
        Transform sheader = base.transform.Find("fusion").Find("players");
        int curCon = PlayerPrefs.GetInt("curcarId");
        GameObject hcharea = Instantiate(sheader.Find("" + curCon).gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Transform hocha = hcharea.transform;

        Destroy(hocha.Find("shadow").gameObject);

        hocha.parent = defrun.parent;
        hocha.localPosition = defrun.localPosition;
        hocha.localRotation = defrun.localRotation;
        hocha.localScale = defrun.localScale;

        realshadow = defrun.Find("shadow");
        realshadow.parent = hocha;

        defrun.Find("body").parent = hocha;
        defrun.Find("smoke").parent = hocha;

        hocha.name = defrun.name;

        Destroy(defrun.gameObject);
        if (!hocha.gameObject.activeSelf)
        { hocha.gameObject.SetActive(true); }

        hocha.gameObject.AddComponent("BCCharacterAnims");

        PressedMissionMode();
    }
    void BCTutorialArea()
    {
        charcamera.enabled = false;

        // The manager is set up for the tutorial run before the scene is rebuilt, and mainroot's
        // touch handling is removed.
        manager.SendMessage("BCSetRushArea");

        Destroy(mainroot.gameObject.GetComponent("BCTouchManager"));

        Transform sheader = base.transform.Find("fusion").Find("players");
        // The tutorial always clones prefab "0", whatever curcarId holds.
        GameObject hcharea = Instantiate(sheader.Find("" + 0).gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Transform hocha = hcharea.transform;
        // The surface mesh stays hidden while the clone is set up; BCSetTuiArea turns it back on
        // after 0.1 seconds.
        hocha.Find("surface").gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;

        Destroy(hocha.Find("shadow").gameObject);

        hocha.parent = defrun.parent;
        hocha.localPosition = defrun.localPosition;
        hocha.localRotation = defrun.localRotation;
        hocha.localScale = defrun.localScale;

        realshadow = defrun.Find("shadow");
        realshadow.parent = hocha;

        defrun.Find("body").parent = hocha;
        defrun.Find("smoke").parent = hocha;

        hocha.name = defrun.name;
        // Kept so the coroutine can find the clone after defrun is gone.
        refrush = hocha;

        Destroy(defrun.gameObject);
        if (!hocha.gameObject.activeSelf)
        { hocha.gameObject.SetActive(true); }

        hocha.gameObject.AddComponent("BCCharacterAnims");

        // Fixed tutorial start pose, unlike XRunStart, which uses xrunpos.
        mainroot.localPosition = new Vector3(1024,-8,0);
        mainroot.rotation = Quaternion.identity;
        mainroot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        charlight.transform.localPosition = new Vector3(-32, 55, 32);
        BCSetLightAngle();
        // The reused shadow is shown and lifted 0.2 units above the runner.
        realshadow.renderer.enabled = true;
        realshadow.localPosition = new Vector3(0, 0.2f, 0);
        
        StartCoroutine(BCSetTuiArea());
    }
    IEnumerator BCSetTuiArea()
    {
        System.GC.Collect();
        // The mover is added before the first yield, so a frame passes and it has started before
        // BCSetAll is sent.
        mainroot.gameObject.AddComponent("BCTutorialMover");

        yield return new WaitForSeconds(.001f);

        // The effect object is enabled and mainroot and manager are set up in that order, all
        // before the surface is shown.
        mainroot.Find("hver").Find("hhor").Find("efc").gameObject.SetActive(true);
        mainroot.SendMessage("BCSetAll");
        manager.SendMessage("BCSendTutUi");
        yield return new WaitForSeconds(.1f);

        // The surface mesh is shown about 0.1 seconds after setup, once the tutorial UI has been
        // sent.
        refrush.Find("surface").gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
    }
    void SetSpecificParam()
    {
        // Home pose per character: every case disables the camera and puts the light at (0, 64,
        // -64), and the cases differ in mainroot height, Y rotation, light yaw and intensity. For
        // example, 3 gives height 1024.4, yaw 4, light yaw 164 and intensity 0.3; 0 and any id
        // above 6 take the default.
        int curCon = PlayerPrefs.GetInt("curcarId");
        switch (curCon)
        {
            case 6:
                mainroot.localPosition = new Vector3(2078, 1024.4f, 1055);
                mainroot.rotation = Quaternion.identity;
                mainroot.rotation = Quaternion.Euler(new Vector3(0, 4, 0));
                charcamera.enabled = false;
                charlight.transform.localPosition = new Vector3(0, 64, -64);
                charlight.transform.rotation = Quaternion.identity;
                charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
                charlight.light.intensity = 0.2f;
            break;
            case 5:
            mainroot.localPosition = new Vector3(2078,1024.3f,1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.3f;
            break;
            case 3:
            mainroot.localPosition = new Vector3(2078, 1024.4f, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 4, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 164, 30);
            charlight.light.intensity = 0.3f;
            break;
            case 2:
            mainroot.localPosition = new Vector3(2078, 1024.3f, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 5, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.3f;
            break;
            case 4:
            mainroot.localPosition = new Vector3(2078, 1024, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.2f;
            break;
            case 1:
            mainroot.localPosition = new Vector3(2078, 1024.3f, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 8, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.3f;
            break;
            default:
            mainroot.localPosition = new Vector3(2078, 1024, 1055);
            mainroot.rotation = Quaternion.identity;
            mainroot.rotation = Quaternion.Euler(new Vector3(0, 14, 0));
            charcamera.enabled = false;
            charlight.transform.localPosition = new Vector3(0, 64, -64);
            charlight.transform.rotation = Quaternion.identity;
            charlight.transform.rotation = Quaternion.Euler(45, 60, 30);
            charlight.light.intensity = 0.3f;
            break;
        }
    }
    public void XRunStart()
    {
        // Places mainroot at the static xrunpos; this is the only place in the class that enables
        // charcamera.
        mainroot.localPosition = xrunpos;
        mainroot.rotation = Quaternion.identity;
        mainroot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        charcamera.enabled = true;
        charlight.transform.localPosition = new Vector3(-32, 55, 32);
        BCSetLightAngle();
        realshadow.renderer.enabled = true;
        realshadow.localPosition = new Vector3(0, 0.2f, 0);

        // The home panel is hidden before the effect object is enabled and mainroot is told to
        // start the run.
        base.transform.Find("home").gameObject.SetActive(false);

        mainroot.Find("hver").Find("hhor").Find("efc").gameObject.SetActive(true);
        mainroot.SendMessage("BCSetRun");
        System.GC.Collect();
    }
    public void EventsPressedDown()
    {
    }
    public void LetsToEvent(int etype)
    {
        // Stored before free play starts, so the value is in place when BCGameActive sends its
        // message.
        letstoevent = etype;

        BCGameActive();
    }
}
