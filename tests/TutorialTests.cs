/*
 * Starts the scene with no prefs and checks the first launch: under fr-FR it stores lisanid 2 and
 * writes the defaults. It builds the runner with its parts and begins the tutorial run with its
 * overlay, while the menu stays hidden. A second start keeps a changed value. The tutorial holds
 * at each obstacle until the matching key or swipe, then marks tutype done and returns to the home
 * menu.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest
{
	const string Hhor = "mainroot/hver/hhor", Runner = Hhor + "/head/runmanager/runner", Tutui = "ingacvs/tutui";

	[Fact]
	public void FirstLaunchWritesTheDefaultsOnceAndStartsTheTutorial()
	{
		// The culture is set before Start because the first launch picks lisanid from it.
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		Start(0.05f);

		Assert.Equal(2, PlayerPrefs.GetInt("lisanid"));
		Assert.Equal(1, PlayerPrefs.GetInt("saved"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("muvol"));
		Assert.Equal("EAGLE HEAD;0;1;1;0;0;0;1;", PlayerPrefs.GetString("character0"));
		Assert.Equal("SPARTAN HAMMER;300000;1;0;0;0;0;0;", PlayerPrefs.GetString("character6"));

		GameObject runner = Find(Runner);
		Assert.NotNull(runner.GetComponent<BCChaWeapon>());
		Assert.NotNull(runner.transform.Find("shadow"));
		Assert.NotNull(runner.transform.Find("body").GetComponent<BCActionAnims>());
		Assert.NotNull(runner.transform.Find("smoke"));
		Assert.NotNull(Find("mainroot").GetComponent<BCTutorialMover>());
		Assert.Equal("runrun", State(Hhor));
		Assert.Equal("gogo", State(Hhor + "/efc"));
		Assert.True(Shown(Tutui));
		Assert.False(Shown("maincvs"));
		Assert.Contains("GoogleAnalytics.LogScreen MainScreen", Log.ToString());
		Near(new Vector3(1024, -8, 0), Find("mainroot").transform.position, 30f);

		// A second start keeps gemcnt 5, so the defaults are not written again once saved is 1.
		PlayerPrefs.SetInt("gemcnt", 5);
		Start();
		Assert.Equal(5, PlayerPrefs.GetInt("gemcnt"));
	}

	[Fact]
	public void EachObstacleWaitsForItsOwnMoveAndTheEndLoadsTheHomeMenu()
	{
		Start(3f);
		Assert.Equal("right", State(Tutui));
		Assert.Equal("Scroll right to switch.", Get<UnityEngine.UI.Text>(Tutui + "/text").text);
		float stoppedAt = Find("mainroot").transform.position.z;
		// Wrong moves (A, a left swipe) keep the prompt on right, and the runner does not move on.
		Run("key A", "swipe -100 0", "wait 0.5");
		Assert.Equal("right", State(Tutui));
		Assert.Equal(stoppedAt, Find("mainroot").transform.position.z);

		// D is the move the right prompt waits for.
		Run("key D");
		Assert.Equal("sndby", State(Tutui));
		Assert.Equal("rightgo", State(Hhor));
		Run("wait 2.5");
		Assert.Equal("left", State(Tutui));
		Run("swipe -100 0");
		Assert.Equal("rightcome", State(Hhor));
		Run("wait 2.5");
		Assert.Equal("upper", State(Tutui));
		Run("key W", "wait 2.5");
		Assert.Equal("downer", State(Tutui));
		Assert.Equal("Scroll down to switch.", Get<UnityEngine.UI.Text>(Tutui + "/text").text);
		Run("swipe 0 -100", "wait 2.2");

		// After the last obstacle, tutype is stored as 1 and the home menu shows 3 s later.
		Assert.Equal("tutcom", State("ingacvs"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutype"));
		Run("wait 3");
		Assert.True(Shown("homearea/home"));
		Assert.True(Shown("maincvs"));
		Near(new Vector3(2078, 1024, 1055), Find("mainroot").transform.position);
	}
}
