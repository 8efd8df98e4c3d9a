/*
 * Drives the game scene through Host commands and checks how runs begin, where level pieces are
 * placed, what continues cost, which end screen follows a run and what each way out stores in
 * prefs. Each test writes PlayerPrefs before Start, because the scene reads them as it loads. Run
 * then sends messages ("call path Method args"), moves time on ("wait") or toggles objects. The
 * asserts read prefs, animator states, visibility, positions and the captured log. Prefs and
 * statics carry over between Start calls within a test, so the order of steps matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : SceneTest
{
	/// <summary>
	/// Names of root objects ending in "(Clone)", kept in Engine.roots order, so an assert on this
	/// list checks both which pieces were placed and their order.
	/// </summary>
	static List<string> Clones() => Engine.roots.Select(g => g.name).Where(n => n.EndsWith("(Clone)")).ToList();

	[Fact]
	public void FreeAndEventRunsStartFromTheHomeMenu()
	{
		// curmission is set before Start so the scene loads with a mission stored, and the free
		// run must clear it.
		Returning(0);
		PlayerPrefs.SetString("curmission", "Run 500 Mills;500;4;");
		Start();
		Run("call homearea BCGameActive", "wait 0.1");
		Assert.Equal("", PlayerPrefs.GetString("curmission"));
		Assert.False(Shown("maincvs") || Shown("ingacvs/ingame/mission"));
		Assert.Equal("ingame", State("ingacvs"));
		Near(new Vector3(1024, -8, 256), Find("mainroot").transform.position);
		Assert.True(Shown("mainroot/hver/hhor/efc"));
		Assert.Null(Find("ehead"));
		// BCSetRun goes out with no receiver in this scene, and the run is logged to analytics as
		// FreeMode.
		Assert.Contains("SendMessage BCSetRun has no receiver!", Log.ToString());
		Assert.Contains("GoogleAnalytics.LogScreen FreeMode", Log.ToString());

		// A second Start inside the same test keeps the prefs written so far; event 1 shows the
		// mission panel with image 5.
		Start();
		Run("call homearea LetsToEvent 1");
		Assert.True(Shown("ingacvs/ingame/mission"));
		Assert.Equal("misimage/5", Get<Image>("ingacvs/ingame/mission/imge").sprite.name);
	}

	[Fact]
	public void StartAreaFollowsTheStoredOne()
	{
		Returning(0);
		Start();
		// Maps a stored xicharea to the values BCSetRushArea may write back; the 30 seeds must
		// reach each listed value and no other. For example, stored 2 becomes 1, 5 or 6.
		var next = new Dictionary<int, int[]> { [0] = new[] { 1 }, [1] = new[] { 3, 4 }, [2] = new[] { 1, 5, 6 }, [3] = new[] { 1, 6 }, [4] = new[] { 1, 5 }, [9] = new[] { 1 } };
		foreach (var area in next)
		{
			var seen = new SortedSet<int>();
			for (int seed = 0; seed < 30; seed++)
			{
				// Seeding makes each draw repeatable, so the set of results does not vary between
				// runs.
				Random.seed = seed;
				PlayerPrefs.SetInt("xicharea", area.Key);
				Run("call manager BCSetRushArea");
				seen.Add(PlayerPrefs.GetInt("xicharea"));
			}
			Assert.Equal(area.Value, seen);
		}
		// A replayed mission, or the tutorial, keeps the stored area.
		foreach (var (whstty, tutype) in new[] { (3, 1), (0, 0) })
		{
			PlayerPrefs.SetInt("whstty", whstty);
			PlayerPrefs.SetInt("tutype", tutype);
			PlayerPrefs.SetInt("xicharea", 4);
			Run("call manager BCSetRushArea");
			// stareaid, not the pref, is checked because it is the area the manager takes for this
			// start.
			Assert.Equal(4, BCSceneManager.stareaid);
		}
	}

	[Fact]
	public void StartAreaAndLevelStretchesArePlacedAheadOfTheRun()
	{
		// whstty 3 with area 5 and a mission: pieces are placed at z 2268, 37700, 62440 and 94802,
		// all ahead of xrunpos at z 256.
		Returning(3);
		PlayerPrefs.SetInt("xicharea", 5);
		PlayerPrefs.SetString("curmission", "Run 500 Mills;500;0;");
		Start();
		Near(new Vector3(1024, -1020.6f, 2268), Find("indoor(Clone)").transform.position, 0.1f);
		Near(new Vector3(1024, -960.6f, 37700), Find("gravity(Clone)").transform.position, 0.1f);
		Near(new Vector3(1024, -970.6f, 62440), Find("scndlab(Clone)").transform.position, 0.1f);
		Near(new Vector3(1024, -904.6f, 94802), Find("hupper(Clone)").transform.position, 0.1f);
		Near(new Vector3(24, 24, 24), Find("hupper(Clone)").transform.localScale);
		Near(new Vector3(1024, -960, 256), BCHomeArea.xrunpos);

		// Engine.Clear empties the scene so the next Start builds it afresh.
		Engine.Clear();
		Returning(0);
		Start();
		Run("active hangar 1");
		// With the camera at z 1000, BCOnDown puts indoor at z 3268, 1000 further than the 2268
		// reached at start; aret 0 stores 3 as the next value.
		Find("playcam").transform.position = new Vector3(0, 0, 1000);
		PlayerPrefs.SetInt("aret", 0);
		Run("call manager BCOnDown");
		Assert.Equal(new[] { "indoor(Clone)", "gravity(Clone)", "scndlab(Clone)", "hupper(Clone)" }, Clones());
		Near(new Vector3(1024, -1020.6f, 3268), Find("indoor(Clone)").transform.position, 0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("aret"));
		// The hangar stays shown until somewhere between 7.9 and 8.1 seconds after BCOnDown.
		Run("wait 7.9");
		Assert.True(Shown("hangar"));
		Run("wait 0.2");
		Assert.False(Shown("hangar"));

		// ClearArefs removes every piece but hupper at once; hupper is gone within four more
		// seconds.
		Run("call manager ClearArefs", "wait 0.1");
		Assert.Equal(new[] { "hupper(Clone)" }, Clones());
		Run("wait 4");
		Assert.Empty(Clones());
	}

	[Fact]
	public void EachAretPlacesItsPiecesAndStoresTheNext()
	{
		Returning(0);
		Start();
		// Indexed by aret: the pieces BCOnDown places, in root order, and the values it may store
		// as the next aret.
		var cases = new (string[] pieces, int[] next)[]
		{
			(new[] { "indoor", "gravity", "scndlab", "hupper" }, new[] { 3 }),
			(new[] { "scndlab", "gravity", "indoor", "hupper" }, new[] { 2, 3, 4, 5 }),
			(new[] { "indoor", "hupper" }, new[] { 4, 5 }),
			(new[] { "scndlab", "hupper" }, new[] { 4, 5 }),
			(new[] { "indoor", "gravity", "indoor", "hupper" }, new[] { 0, 1 }),
			(new[] { "scndlab", "gravity", "scndlab", "hupper" }, new[] { 0, 1 }),
		};
		for (int aret = 0; aret < cases.Length; aret++)
		{
			PlayerPrefs.SetInt("aret", aret);
			Run("call manager BCOnDown");
			Assert.Equal(cases[aret].pieces.Select(p => p + "(Clone)"), Clones());
			Assert.Contains(PlayerPrefs.GetInt("aret"), cases[aret].next);
			// Waiting 4.1 s outlasts hupper's removal, so each case starts with no clones.
			Run("call manager ClearArefs", "wait 4.1");
		}
	}

	/// <summary>
	/// Starts at home with a mission whose third field is the type, then enters mission mode.
	/// </summary>
	static void MissionRun(int type)
	{
		Returning(0);
		PlayerPrefs.SetString("curmission", "Run 500 Mills;500;" + type + ";");
		Start();
		Run("call homearea PlayMissionMode", "wait 0.1");
	}

	[Fact]
	public void MissionRunShowsTheMissionTypeImage()
	{
		for (int type = 0; type <= 6; type++)
		{
			MissionRun(type);
			Assert.Equal("ingame", State("ingacvs"));
			Near(BCHomeArea.xrunpos, Find("mainroot").transform.position);
			// Type 0 shows no mission panel; types 1 to 6 show misimage/<type>.
			Assert.Equal(type > 0, Shown("ingacvs/ingame/mission"));
			if (type > 0) Assert.Equal("misimage/" + type, Get<Image>("ingacvs/ingame/mission/imge").sprite.name);
		}
	}

	[Fact]
	public void PaidContinuesCostOneTwoThenFourGemsAtMostThree()
	{
		Returning(0);
		PlayerPrefs.SetInt("gemcnt", 8);
		Start();
		Run("call homearea BCGameActive");
		// With 8 gems, continues cost 1, 2, then 4 (8 to 7, 5, 1); the fourth finds too few gems,
		// leaves 1 and stays on the continue screen.
		foreach (int left in new[] { 7, 5, 1, 1 })
		{
			Run("call manager BCRunnerCrashed 10,20", "call manager BCContinued");
			Assert.Equal(left, PlayerPrefs.GetInt("gemcnt"));
		}
		Assert.Equal("continue", State("ingacvs"));
		// Resuming after a watched ad takes no gems.
		Run("call manager RunAfterWatched");
		Assert.Equal("ingame", State("ingacvs"));
		Assert.Equal(1, PlayerPrefs.GetInt("gemcnt"));
		Spy spy = Find("ingacvs/continue").AddComponent<Spy>();
		Run("call manager BCConCnt");
		Assert.Equal(new[] { "BCWriteGem 3" }, spy.Got);

		// Too few gems: nothing is taken and the run stays stopped.
		PlayerPrefs.SetInt("gemcnt", 1);
		Start();
		// Ends with no gems and the run still waiting on the continue screen.
		Run("call homearea BCGameActive", "call manager BCContinued", "call manager BCRunnerCrashed 1,2", "call manager BCContinued");
		Assert.Equal(0, PlayerPrefs.GetInt("gemcnt"));
		Assert.Equal("continue", State("ingacvs"));
	}

	[Fact]
	public void EndOfARunPicksItsScreenAndSendsTheValues()
	{
		// mission -1 is a free run; otherwise MissionRun with that type. A crash or a completion
		// picks the end screen and its animator state.
		var ends = new (int mission, string crash, string screen, string state)[]
		{
			(-1, "call manager BCRunnerCrashed 5,6,7", "GameScore", "gamescore"),
			(2, "call manager BCRunnerCrashed 5,6,7", "MissionFailed", "missionfail"),
			(2, "call manager BCMissCompleted 5,6,7", "MissionCom", "missioncom"),
		};
		foreach (var end in ends)
		{
			if (end.mission < 0) { Returning(0); Start(); Run("call homearea BCGameActive"); }
			else MissionRun(end.mission);
			Spy spy = Find("finalcvs/" + end.screen).AddComponent<Spy>();
			// The crash or completion values 5,6,7 reach the end screen unchanged, as BCSetValues,
			// once BCSendFValues is called.
			Run(end.crash, "wait 4.5", "call manager BCNoContinued", "call manager BCSendFValues");
			Assert.Equal(end.state, State("finalcvs"));
			Assert.False(Shown("ingacvs") || Get<Camera>("playcam").enabled);
			Assert.Equal("BCSetValues 5,6,7", spy.Got.Last());
		}

		// A mission that neither crashed nor completed shows no end screen.
		MissionRun(2);
		// BCNoContinued with no crash or completion before it leaves finalcvs in no state and the
		// in-game canvas shown.
		Run("call manager BCNoContinued");
		Assert.Equal("", State("finalcvs"));
		Assert.True(Shown("ingacvs"));
	}

	[Fact]
	public void MissionCompleteShowsAnAdAtFourSecondsThenItsScreen()
	{
		MissionRun(2);
		// The interstitial is logged between 3.9 and 4.1 seconds, and the missioncom screen
		// appears between 4.1 and 4.5.
		Run("call manager BCMissCompleted 1,2", "wait 3.9");
		Assert.Equal("complete", State("ingacvs"));
		Assert.DoesNotContain("AdMob.displayInterstital", Log.ToString());
		Run("wait 0.2");
		Assert.Contains("AdMob.displayInterstital", Log.ToString());
		Assert.Equal("", State("finalcvs"));
		Run("wait 0.4");
		Assert.Equal("missioncom", State("finalcvs"));
	}

	[Fact]
	public void EachWayOutStoresWhereTheNextLoadGoes()
	{
		// Each exit call and the whstty it stores: home 0, a free replay 1, a mission replay 3,
		// next of mission 2.
		var ways = new (string mission, string call, int whstty)[]
		{
			("", "BCHome", 0), ("", "BCReplay", 1), ("Run 500 Mills;500;2;", "BCReplay", 3), ("", "BCNextOfMiss", 2),
		};
		foreach (var way in ways)
		{
			Returning(0);
			Start();
			PlayerPrefs.SetString("curmission", way.mission);
			GameObject before = Find("manager");
			Run("call manager " + way.call);
			Assert.Equal(way.whstty, PlayerPrefs.GetInt("whstty"));
			Run("wait 0.05");
			// Within 0.05 s the old manager is gone and a new one exists, so the scene has been
			// loaded again.
			Assert.True(before == null && Find("manager") != null);
		}
	}

	[Fact]
	public void PauseAndResume()
	{
		Returning(0);
		Start();
		// Pause notices go out with no receiver; BCPausedValues 3,4 reaches the paused panel as
		// FillPauseScene 3,4.
		Run("call homearea BCGameActive", "call manager BCPaused");
		Assert.Equal("paused", State("ingacvs"));
		Assert.Contains("SendMessage GamePaused has no receiver!", Log.ToString());
		Spy spy = Find("ingacvs/paused").AddComponent<Spy>();
		Run("call manager TakePauseData", "call manager BCPausedValues 3,4");
		Assert.Contains("SendMessage TakePauseData has no receiver!", Log.ToString());
		Assert.True(Shown("ingacvs/paused"));
		Assert.Equal(new[] { "FillPauseScene 3,4" }, spy.Got);
		Run("call manager BCNoPaused");
		Assert.Equal("ingame", State("ingacvs"));
		Assert.Contains("SendMessage GameNoPaused has no receiver!", Log.ToString());
	}
}
