/*
 * Checks the home menu after launch and the moves between its screens. The tests cover the rig and
 * light pose on a later launch, where the stored whstty value sends the game, opening the mission
 * and character screens and coming back, and the messages the back buttons send. Each test calls
 * Returning, sets any PlayerPrefs keys it needs and starts the scene. It then drives the scene
 * with Run commands and reads the result from object paths, animator states and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Path of the character model under the rig; its weapon and body are children of it.
	/// </summary>
	const string Runner = "mainroot/hver/hhor/head/runmanager/runner";

	[Fact]
	public void LaterLaunchShowsTheStoredCharacterInItsHomePose()
	{
		Returning(0);
		// With curcarId 3, the runner should carry weapon3.
		PlayerPrefs.SetInt("curcarId", 3);
		Start();

		Assert.NotNull(Find(Runner + "/weapon3"));
		Assert.NotNull(Find(Runner + "/body"));
		Transform root = Find("mainroot").transform, light = Find("charlight").transform;
		Near(new Vector3(2078, 1024.4f, 1055), root.position);
		Near(new Vector3(0, 4, 0), root.rotation.eulerAngles);
		Near(new Vector3(0, 64, -64), light.position);
		Near(new Vector3(45, 164, 30), light.rotation.eulerAngles, 0.05f);
		Assert.Equal(0.3f, Get<Light>("charlight").intensity);
		Assert.True(Shown("homearea/home") && Shown("maincvs"));
		// Nothing in this scene receives BCCheckDailyGoals, so the send is logged as unreceived;
		// the test only checks that it was sent.
		Assert.Contains("SendMessage BCCheckDailyGoals has no receiver!", Log.ToString());
	}

	[Fact]
	public void LaterLaunchGoesWhereWhsttySays()
	{
		// Three launch cases. With whstty 1, the stored mission is cleared and the rig is placed
		// at the run position. With 3, the mission is kept and the image named by its last field
		// (4) is shown in game. With 2, mission selection opens with the home hidden. Each time,
		// whstty reads back as 0.
		Returning(1);
		PlayerPrefs.SetString("curmission", "Run 500 Mills;500;4;");
		Start(0.2f);
		Assert.Equal("", PlayerPrefs.GetString("curmission"));
		Assert.Equal(0, PlayerPrefs.GetInt("whstty"));
		Assert.Null(Find("ehead"));
		Near(new Vector3(1024, -8, 256), Find("mainroot").transform.position);
		Assert.False(Shown("ingacvs/ingame/mission"));

		Returning(3);
		PlayerPrefs.SetString("curmission", "Run 500 Mills;500;4;");
		Start(0.2f);
		Assert.Equal("Run 500 Mills;500;4;", PlayerPrefs.GetString("curmission"));
		Assert.Equal(0, PlayerPrefs.GetInt("whstty"));
		Assert.Equal("misimage/4", Get<Image>("ingacvs/ingame/mission/imge").sprite.name);
		Assert.Equal("ingame", State("ingacvs"));

		Returning(2);
		Start();
		Assert.True(Shown("homearea/mission"));
		Assert.False(Shown("mainroot") || Shown("homearea/home"));
		Assert.Equal("noshow", State("maincvs"));
	}

	[Fact]
	public void MenusOpenAndGoBackHome()
	{
		Returning(0);
		Start();
		Run("call homearea PressedMissionMode");
		Assert.True(Shown("homearea/mission") && !Shown("homearea/home") && !Shown("mainroot"));
		Run("call homearea BCHomeOfMMode");
		Assert.True(Shown("homearea/home") && Shown("mainroot") && !Shown("homearea/mission"));
		Assert.Equal("rehome", State("maincvs"));

		Run("call homearea BCChracacters");
		Assert.True(Shown("homearea/fusion") && !Shown("homearea/home") && !Shown("mainroot"));
		Assert.Contains("SendMessage SetDefaultScene has no receiver!", Log.ToString());
		// The rig is moved away first, so the check after TurnHome proves that TurnHome puts it
		// back at the home position.
		Find("mainroot").transform.position = new Vector3(0, 0, 0);
		Run("call homearea/fusion/back TurnHome 7");
		Assert.True(Shown("homearea/home") && Shown("mainroot") && !Shown("homearea/fusion"));
		Near(new Vector3(2078, 1024, 1055), Find("mainroot").transform.position);

		// Arriving straight at mission selection, the canvas is hidden: going home sets the home pose and shows it.
		Run("call homearea BCChracacters", "active maincvs 0", "call homearea/fusion/back TurnHome 1");
		Assert.True(Shown("maincvs") && Shown("homearea/home"));
		// With argument 1, the rig ends facing 14 degrees and the character camera stays off.
		Near(new Vector3(0, 14, 0), Find("mainroot").transform.rotation.eulerAngles);
		Assert.False(Get<Camera>("charcamera").enabled);
	}

	[Fact]
	public void BackButtonsAndTheCharactersButtonSendTheirMessages()
	{
		Returning(0);
		Start();
		Run("call homearea BCChracacters");
		string log = Log.ToString();
		// Of the codes 41, 42, 91 and 92, three send WarningClose, as the count taken after 92
		// shows. Code 21 then returns home.
		Run("call homearea/fusion/back TurnHome 41", "call homearea/fusion/back TurnHome 42", "call homearea/fusion/back TurnHome 91");
		Assert.Contains("SendMessage WarningClose has no receiver!", Log.ToString().Substring(log.Length));
		Assert.Contains("SendMessage BCCloseCards has no receiver!", Log.ToString());
		Run("call homearea/fusion/back TurnHome 92");
		Assert.Equal(3, Count("SendMessage WarningClose"));
		Run("call homearea/fusion/back TurnHome 21");
		Assert.True(Shown("homearea/home") && !Shown("homearea/fusion"));
		// The wait gives the scene time to remove the cloned map cards before the check.
		Run("call homearea PressedMissionMode", "call homearea/mission/back TurnHome 11", "wait 0.05");
		Assert.True(Shown("homearea/home") && !Shown("homearea/mission"));
		Assert.Null(Find("homearea/mission/scroller/groups/team0(Clone)"));

		// Pressing down puts the button in its charas state. Its message then disables the
		// button's animator, opens the character screen and sets the canvas and arrow to their
		// character states.
		Run("call maincvs/charbtn PressedCharDown");
		Assert.Equal("charas", State("maincvs/charbtn"));
		Run("call maincvs/charbtn BCSendMessage");
		Assert.False(Get<Animator>("maincvs/charbtn").enabled);
		Assert.True(Shown("homearea/fusion"));
		Assert.Equal("cselect", State("maincvs"));
		Assert.Equal("ofusion", State("maincvs/arrower"));
	}
}
