/*
 * Checks the mission selection screen. The tests cover which slot and map cards a saved mission
 * number picks, how each card marks completed, focused and locked missions, and the info panel
 * whose PLAY button stores the mission to run. They also cover leaving the screen, achievement
 * unlocks and the language of labels. Open starts the scene with currmiss set and presses the
 * mission button, except with whstty 2, where the screen is already open. Team and Markers read
 * the cloned cards under the scroller.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : SceneTest
{
	const string Mission = "homearea/mission", Groups = Mission + "/scroller/groups", Info = Mission + "/info";

	static void Open(int currmiss, int whstty = 0)
	{
		Returning(whstty);
		PlayerPrefs.SetInt("currmiss", currmiss);
		Start();
		if (whstty != 2) Run("call homearea PressedMissionMode");
	}

	static GameObject Team(int i) => Find(Groups + "/team" + i + "(Clone)");

	/// <summary>The markers of a map: completed (its "roo" shown), "fn" if focused, locked (its "up" shown).</summary>
	static string Markers(int i)
	{
		var markers = Enumerable.Range(0, Team(i).transform.childCount).Select(c => Team(i).transform.GetChild(c)).Where(m => m.gameObject.activeSelf).ToList();
		int done = markers.Count(m => m.Find("roo") is Transform r && r.gameObject.activeSelf);
		// The focused marker also has a shown up child, which holds the mission image, so it is
		// left out of the locked count. For example, Open(5) gives "5 fn 12": five completed, the
		// focus, then twelve locked, 18 in all.
		int locked = markers.Count(m => m.Find("up") is Transform u && u.gameObject.activeSelf && m.name != "fn");
		return done + (markers.Any(m => m.name == "fn") ? " fn " : " ") + locked;
	}

	[Fact]
	public void MissionScreenShowsTheMissionAndPlaysIt()
	{
		Open(20);
		PlayerPrefs.SetString("character0", "EAGLE HEAD;0;3;1;0;0;0;1;");
		Assert.Equal("Home", Get<Text>(Mission + "/back/text").text);
		Assert.Equal("PLAY", Get<Text>(Info + "/play/imge/play").text);
		Assert.Equal(20, PlayerPrefs.GetInt("currfomiss"));

		Run("call " + Mission + " SetParameters", "call " + Mission + " ShowMissionInfo");
		Assert.Equal("MISSION 21", Get<Text>(Info + "/title").text);
		Assert.Equal("Run 33,000 Mills", Get<Text>(Info + "/text").text);
		Assert.Equal("misimage/0", Get<Image>(Info + "/mimge/imge").sprite.name);
		Assert.Equal("infodef", State(Mission));
		Assert.False(Get<ScrollRect>(Mission + "/scroller").enabled);
		Assert.True(Get<AudioSource>(Mission).isPlaying);

		Run("call " + Mission + " PressedPlayDown", "call " + Mission + " PressedPlayUp");
		// The stored mission has three fields separated by semicolons: the shown text, the
		// distance as a number, and the image index.
		Assert.Equal("Run 33,000 Mills;33000;0;", PlayerPrefs.GetString("curmission"));
		Assert.Contains("GoogleAnalytics.LogScreen MissionMode", Log.ToString());
		Assert.False(Shown(Mission));
		Assert.Equal("ingame", State("ingacvs"));
	}

	[Fact]
	public void TheSlotComesFromTheMissionAndPicksTheMaps()
	{
		// Each row gives the saved mission, the expected slot, the x offset of the card row, and
		// whether the second and third cards carry SetTeam2 and SetTeam1 in swapped order. Above
		// 40 the slot is not the mission number: 60 gives 42, and 89 gives 35.
		foreach (var (currmiss, slot, x, swapped) in new[] { (20, 20, 700f, false), (40, 40, 720f, true), (60, 42, 400f, true), (89, 35, -860f, false) })
		{
			Open(currmiss);
			Assert.Equal(slot, PlayerPrefs.GetInt("currfomiss"));
			Assert.Equal(x, Find(Groups).GetComponent<RectTransform>().anchoredPosition.x);
			Assert.NotNull(Team(0).GetComponent<SetTeam0>());
			Assert.Equal(swapped, Team(1).GetComponent<SetTeam2>() != null && Team(2).GetComponent<SetTeam1>() != null);
			// The left arrow is enabled from mission 36 on.
			Assert.Equal(currmiss >= 36, Get<Image>(Groups + "/left").enabled);
			// The slot's map is on the second card: the markers before it completed, then the focus with the mission's image.
			Assert.Equal(slot % 18 + " fn " + (17 - slot % 18), Markers(1));
			Assert.Equal("misimage/0", Team(1).transform.Find("fn/up/imge").GetComponent<Image>().sprite.name);

			Run("call " + Mission + " SetParameters", "call " + Mission + " PressedPlayDown");
			// For example, currmiss 40 gives 1000 + 500 × 40 = 21,000, stored as "Run 21,000
			// Mills;21000;0;".
			int limit = 1000 + 500 * currmiss;
			Assert.Equal("MISSION " + (currmiss + 1), Get<Text>(Info + "/title").text);
			Assert.Equal("Run " + limit.ToString("N0", CultureInfo.InvariantCulture) + " Mills;" + limit + ";0;", PlayerPrefs.GetString("curmission"));
		}
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	[Fact]
	public void EachMapMarksCompletedFocusedAndLockedMissions()
	{
		Open(5);
		// Mission 5 lies on the first card and the other two are fully locked; by mission 20, the
		// first card shows all 18 completed.
		Assert.Equal(new[] { "5 fn 12", "0 18", "0 18" }, new[] { Markers(0), Markers(1), Markers(2) });
		Assert.Equal("misimage/0", Team(0).transform.Find("fn/up/imge").GetComponent<Image>().sprite.name);
		Assert.Equal("mmode/agray", Team(0).transform.Find("0/down").GetComponent<Image>().sprite.name);
		Open(20);
		Assert.Equal(new[] { "18 0", "2 fn 15", "0 18" }, new[] { Markers(0), Markers(1), Markers(2) });
		Open(40);
		Assert.Equal(new[] { "18 0", "4 fn 13", "0 18" }, new[] { Markers(0), Markers(1), Markers(2) });

		// Closing the info returns the focused marker to its focus state and re-enables the
		// scrolling that showing the info turned off.
		Run("call " + Mission + " CloseInfoUp");
		Assert.Equal("focus", Team(1).transform.Find("fn").GetComponent<Animator>().state);
		Assert.True(Get<ScrollRect>(Mission + "/scroller").enabled);
	}

	[Fact]
	public void CompletedMarkersAreToldTheirCountAndAngleTheLastOneGoesOnAfterAMission()
	{
		foreach (int whstty in new[] { 0, 2 })
		{
			Returning(whstty);
			PlayerPrefs.SetInt("currmiss", 3);
			// The scene starts without running frames, so the Spy can be attached to team0/n/roo
			// before the screen sends its first messages.
			Host.Start();
			Spy spy = Find(Groups + "/team0/n/roo").AddComponent<Spy>();
			if (whstty == 0) Run("call homearea PressedMissionMode");
			Host.Frames(0.1f);
			string last = whstty == 2 ? "SetGoRoos 3,-50" : "SetRooCount 3,-50";
			// Two SetRooCount calls come first in both cases; only the third differs, becoming
			// SetGoRoos when whstty is 2.
			Assert.Equal(new[] { "SetRooCount 3,-50", "SetRooCount 3,50", last }, spy.Got);
		}
	}

	[Fact]
	public void LeavingTheScreenClearsItOrReloadsAfterAMission()
	{
		Open(5);
		// On the info panel, Escape only moves the screen to goinfo. Backspace then leaves for
		// home, and the cards are removed.
		Run("call " + Mission + " ShowMissionInfo", "key Escape");
		Assert.Equal("goinfo", State(Mission));
		Assert.True(Shown(Mission));
		Run("key Backspace", "wait 0.05");
		Assert.False(Shown(Mission));
		Assert.True(Shown("homearea/home"));
		Assert.Null(Team(0));

		// With whstty 2, Escape clears whstty, and by the time home shows, the manager object is
		// gone.
		Open(5, whstty: 2);
		Assert.True(Shown(Mission));
		GameObject before = Find("manager");
		Run("key Escape", "wait 0.05");
		Assert.Equal(0, PlayerPrefs.GetInt("whstty"));
		Assert.True(before == null && Shown("homearea/home"));
	}

	[Fact]
	public void AchievementStagesUnlockPastTheirThresholds()
	{
		// Stage n unlocks only once the mission passes thresholds[n]; for example, stage 1 sends
		// nothing at 10 but sends at 11. Stage 5 sends nothing at 53 or 54.
		int[] thresholds = { 0, 10, 24, 36, 52 };
		for (int stage = 0; stage <= 5; stage++)
			foreach (int past in new[] { 0, 1 })
			{
				int before = Log.ToString().Length;
				PlayerPrefs.SetInt("achvmnts", stage);
				Open((stage < 5 ? thresholds[stage] : 53) + past);
				bool sent = Log.ToString().Substring(before).Contains("SendMessage XnlockAchievement");
				Assert.Equal(stage < 5 && past == 1, sent);
			}
	}

	[Fact]
	public void LabelsAndMissionsFollowTheLanguage()
	{
		// lisanid 2 gives French labels and mission text; the number field of the stored mission
		// stays 1000.
		PlayerPrefs.SetInt("lisanid", 2);
		Open(0);
		Assert.Equal("Arrière", Get<Text>(Mission + "/back/text").text);
		Assert.Equal("COMMENCE", Get<Text>(Info + "/play/imge/play").text);
		Run("call " + Mission + " PressedPlayDown");
		Assert.Equal("Cours 1,000 miles;1000;0;", PlayerPrefs.GetString("curmission"));
	}
}
