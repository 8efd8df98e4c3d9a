/*
 * Checks the runner rig of the home scene. The tests cover lane changes, a hill or wall beside the
 * rig, how the rig is held above the ground, no-gravity and lift areas, the character's weapons
 * and effects, and the run intro and its music. They also cover animation-state messages, tutorial
 * prompts, and smaller parts such as the area manager, the shadow material, movers and a looping
 * sound. Rig opens the home menu with both volumes at half and puts mainroot at the origin facing
 * forward. Box places named, tagged boxes as level pieces around it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RigTests : SceneTest
{
	const string Hhor = "mainroot/hver/hhor", Runner = Hhor + "/head/runmanager/runner", Efc = Hhor + "/efc", Tutui = "ingacvs/tutui";

	/// <summary>The home menu with the rig moved to the origin, facing forward.</summary>
	static Transform Rig()
	{
		Returning(0);
		PlayerPrefs.SetFloat("sfxvol", 0.5f);
		PlayerPrefs.SetFloat("muvol", 0.5f);
		Start();
		Transform root = Find("mainroot").transform;
		root.position = new Vector3(0, 0, 0);
		root.rotation = Quaternion.identity;
		return root;
	}

	[Fact]
	public void LanesChangeOneStepAtATime()
	{
		Rig();
		Spy spy = Find(Runner).AddComponent<Spy>();
		Run("call " + Hhor + " BCSetRunStart");
		Assert.Equal("runrun", State(Hhor));
		// With sfxvol at 0.5 from Rig, the rig's source plays at 0.15 once running.
		Assert.Equal(0.15f, Get<AudioSource>(Hhor).volume, 4);
		Assert.Contains("SendMessage BCRunRun has no receiver!", Log.ToString());

		// Lanes are -1, 0 and 1. Starting in the middle, a right move goes to lane 1. A second
		// right at the edge only resends BCSetSide 0. A left move comes back to the middle
		// (rightcome), and the same pattern repeats on the left side.
		var steps = new (int side, string state)[] { (1, "rightgo"), (1, "rightgo"), (-1, "rightcome"), (-1, "leftgo"), (-1, "leftgo"), (1, "leftcome") };
		foreach (var step in steps)
		{
			Run("call " + Hhor + " BCSetHorizontal " + step.side);
			Assert.Equal(step.state, State(Hhor));
		}
		// Only the four real moves play a sound; the two moves refused at the edges do not.
		Assert.Equal(4, Get<AudioSource>(Hhor).oneShots);
		Assert.Equal(new[] { "BCGoSide 1", "BCSetSide 0", "BCSetSide 0", "BCGoSide -1", "BCSetSide 0", "BCGoSide -1", "BCSetSide 0", "BCSetSide 0", "BCGoSide 1", "BCSetSide 0" }, spy.Got);

		// BCHorMiddle after a right move leaves the rig in rightcome, and about a second later its
		// animator is off.
		Run("call " + Hhor + " BCSetHorizontal 1", "call " + Hhor + " BCHorMiddle");
		Assert.Equal("rightcome", State(Hhor));
		Run("wait 1.1");
		Assert.False(Get<Animator>(Hhor).enabled);

		Run("call " + Hhor + " RunAfterFall");
		Assert.Equal("runrun", State(Hhor));
		Assert.Contains("SendMessage RunAfterFall has no receiver!", Log.ToString());
		Run("call " + Hhor + " BCCamAnimFall");
		Assert.Equal("flyfall", State(Hhor));
		Run("call " + Hhor + " BCSetFreePos");
		Assert.Equal("freepos", State(Hhor));
	}

	[Fact]
	public void AHillWallRefusesTheMoveAndAHillUnderOnlyThisLaneIsTold()
	{
		Rig();
		Spy spy = Find(Runner).AddComponent<Spy>();
		Run("call " + Hhor + " BCSetRunStart");
		// While this box, named hill, stands to the right, the move is refused and the runner is
		// sent nothing; once tagged wall, it no longer blocks.
		GameObject wall = Box("hill", new Vector3(16, 8, 32), new Vector3(4, 40, 40));
		Run("call " + Hhor + " BCSetHorizontal 1");
		Assert.Equal("runrun", State(Hhor));
		Assert.Empty(spy.Got);
		wall.tag = "wall";
		Run("call " + Hhor + " BCSetHorizontal 1");
		Assert.Equal("rightgo", State(Hhor));
		Object.Destroy(wall);
		// The wait lets the destroyed box leave the scene before the next move is probed.
		Run("wait 0.02");

		// This hill lies only under the middle lane, so moving left from lane 1 onto it sends
		// BCSetSide 1. Widened tenfold, it lies under every lane, and the move right sends
		// BCSetSide 0.
		GameObject hill = Box("hill", new Vector3(0, -20, 40), new Vector3(20, 4, 40));
		Run("call " + Hhor + " BCSetHorizontal -1");
		Assert.Equal("BCSetSide 1", spy.Got[spy.Got.Count - 1]);
		hill.transform.localScale = new Vector3(10, 1, 1);
		Run("call " + Hhor + " BCSetHorizontal 1");
		Assert.Equal("BCSetSide 0", spy.Got[spy.Got.Count - 1]);
	}

	[Fact]
	public void TheRigKeepsTenAboveTheGroundByItsRules()
	{
		Transform root = Rig();
		GameObject ground = Box("gro", new Vector3(0, -5, 0), new Vector3(100, 10, 100));
		// Each case gives the runner state, the ground tag, the starting y and the y after one
		// frame; the ground top is at y 0. With no state on gro, the rig snaps from 5 up to 10,
		// falls 2.25 in a frame from 28, and snaps from 10.5 to 10. A wall never lifts it. gjump
		// and lump hold the height, and jump lifts only from below. hillside moves 2 toward 10 per
		// frame but leaves 11 alone.
		var cases = new (string state, string tag, float from, float to)[]
		{
			("", "gro", 5, 10), ("", "gro", 28, 25.75f), ("", "gro", 10.5f, 10), ("", "hill", 5, 10), ("", "wall", 5, 5),
			("gjump", "gro", 5, 5), ("lump", "gro", 28, 28), ("jump", "gro", 5, 10), ("jump", "gro", 28, 28), ("jor", "hill", 5, 10), ("jor", "wall", 5, 5),
			("hillside", "gro", 28, 26), ("hillside", "gro", 11, 11), ("hillside", "gro", 5, 7),
		};
		foreach (var c in cases)
		{
			Get<Animator>(Runner).Play(c.state);
			ground.tag = c.tag;
			root.position = new Vector3(0, c.from, 0);
			Run("wait 0.016");
			Assert.Equal(c.to, root.position.y, 3);
		}
	}

	[Fact]
	public void NoGravityAreasLiftsAndEmptySpaceAreTold()
	{
		Transform root = Rig();
		// With nothing below, BCHaveGround leads to two BCNoAnyThing messages within 0.05 s and no
		// more after that.
		Run("call " + Hhor + "/head/cofgiy BCHaveGround", "wait 0.05");
		Assert.Equal(2, Count("SendMessage BCNoAnyThing"));
		Run("wait 0.1");
		Assert.Equal(2, Count("SendMessage BCNoAnyThing"));

		// An enterng box below sends BCNoGround. Retagged gro, it then leaves the rig at 5 instead
		// of lifting it. An exitarea tag sends BCNoGravityExited, after which gro lifts the rig to
		// 10 again.
		GameObject ground = Box("enterng", new Vector3(0, -5, 0), new Vector3(100, 10, 100));
		root.position = new Vector3(0, 5, 0);
		Run("wait 0.016");
		Assert.Contains("SendMessage BCNoGround has no receiver!", Log.ToString());
		ground.tag = "gro";
		Run("wait 0.1");
		Assert.Equal(5, root.position.y);
		ground.tag = "exitarea";
		Run("wait 0.016");
		Assert.Contains("SendMessage BCNoGravityExited has no receiver!", Log.ToString());
		ground.tag = "gro";
		Run("wait 0.016");
		Assert.Equal(10, root.position.y, 3);
		Run("call " + Hhor + "/head/cofgiy BCClearForward");
		Assert.Contains("SendMessage ClearForward has no receiver!", Log.ToString());

		Object.Destroy(ground);
		// A hele box under a parent is retagged gro within 0.05 s and becomes the rig's parent, so
		// the rig rides with it. EnterOfHele and HGoEle are sent.
		Transform lift = new GameObject("lift").transform;
		GameObject hele = Box("hele", new Vector3(0, -5, 0), new Vector3(100, 10, 100));
		hele.transform.parent = lift;
		Run("wait 0.05");
		Assert.Equal("gro", hele.tag);
		Assert.Same(hele.transform, root.parent);
		Assert.Contains("SendMessage EnterOfHele has no receiver!", Log.ToString());
		Assert.Contains("SendMessage HGoEle has no receiver!", Log.ToString());
	}

	[Fact]
	public void CharacterWeaponsAndEffects()
	{
		Rig();
		string weapon = Runner + "/weapon0";
		Run("call " + Runner + " BCSetWeapon");
		Assert.False(Shown(weapon));
		Assert.Contains("SendMessage BCSetSofiso has no receiver!", Log.ToString());
		Run("call " + Runner + " BCEnableWeapons");
		Assert.True(Shown(weapon));
		Run("call " + Runner + " BCDisEnableWeapons");
		Assert.False(Shown(weapon));
		Assert.Contains("SendMessage BCDifAnim has no receiver!", Log.ToString());
		Run("call " + Runner + " BCOpenElectric", "call " + Runner + " BCSetDailyGoals");
		Assert.True(Get<ParticleSystem>(Runner + "/fx").isPlaying);
		Assert.Contains("SendMessage RunStart has no receiver!", Log.ToString());
		Run("call " + Runner + " BCFuuse");
		Assert.Equal("Fuuse", Get<Animator>(Runner).trigger);
		Run("call " + Runner + " Fusinoued");
		Assert.True(Shown(weapon));
		Assert.Contains("SendMessage BCGoonTurn has no receiver!", Log.ToString());
		Get<Animator>(Runner).enabled = false;
		Run("call " + Runner + " EndGravityTutorial");
		Assert.True(Get<Animator>(Runner).enabled);

		// BCSetCRenderer hides the body and the surface mesh. One BCNoAnyThing is sent by about
		// 1.63 s, and a second by 2.13 s, when both are shown again.
		Run("call " + Runner + " BCSetCRenderer", "wait 0.03");
		Assert.False(Shown(Runner + "/body") || Get<SkinnedMeshRenderer>(Runner + "/surface").enabled);
		Run("wait 1.6");
		Assert.Equal(1, Count("SendMessage BCNoAnyThing"));
		Run("wait 0.5");
		Assert.True(Shown(Runner + "/body") && Get<SkinnedMeshRenderer>(Runner + "/surface").enabled);
		Assert.Equal(2, Count("SendMessage BCNoAnyThing"));

		// BCOpenMove hides the shadow at once and sends BCSetGravityTurorial between 0.45 and 0.55
		// s; with tutype 5, it sends BCOpenMove on.
		Run("call " + Runner + " BCOpenMove", "wait 0.45");
		Assert.False(Shown(Runner + "/shadow"));
		Assert.DoesNotContain("BCSetGravityTurorial", Log.ToString());
		Run("wait 0.1");
		Assert.Contains("SendMessage BCSetGravityTurorial has no receiver!", Log.ToString());
		Run("call " + Runner + " BCShowShadow");
		Assert.True(Shown(Runner + "/shadow"));
		PlayerPrefs.SetInt("tutype", 5);
		Run("call " + Runner + " BCOpenMove");
		Assert.Contains("SendMessage BCOpenMove has no receiver!", Log.ToString());
	}

	[Fact]
	public void RunIntroFadesTheMusicInAndStartsTheRunMusicOnce()
	{
		Rig();
		// stareaid picks the intro: with 3, efc plays difgo, and with 2, it plays gogo.
		BCSceneManager.stareaid = 3;
		Run("active " + Efc + " 1");
		AudioSource intro = Get<AudioSource>(Efc), music = Get<AudioSource>(Hhor + "/music");
		Assert.Equal("difgo", State(Efc));
		// The intro starts at a quarter of 0.5 and reaches 0.5 within 0.3 s. The run music starts
		// between 1.9 and 2.1 s at 0.1 and, once set to 0, is not raised again.
		Assert.Equal(0.125f, intro.volume, 4);
		Run("wait 0.3");
		Assert.Equal(0.5f, intro.volume, 4);
		Run("wait 1.6");
		Assert.False(music.isPlaying);
		Run("wait 0.2");
		Assert.True(music.isPlaying);
		Assert.Equal(0.1f, music.volume, 4);
		music.volume = 0;
		Run("wait 2.5");
		Assert.Equal(0f, music.volume);

		BCSceneManager.stareaid = 2;
		Run("active " + Efc + " 0", "active " + Efc + " 1");
		Assert.Equal("gogo", State(Efc));
		Run("call " + Efc + " BCExpos1");
		Assert.True(Shown(Efc + "/exp1") && !Shown(Efc + "/exp0"));
		Run("call " + Efc + " BCExpos0");
		Assert.True(Shown(Efc + "/exp0") && Get<AudioSource>(Efc + "/bfx").isPlaying);
		// Worked: 0.5 × 0.5 / 8 × 2 = 0.0625 after BCExpos0.
		Assert.Equal(0.5f * 0.5f / 8 * 2, intro.volume, 4);
		// Ending the effect sends its two messages, shows and enables the mcm camera, and destroys
		// efc.
		Run("call " + Efc + " RunDiffEff", "call " + Efc + " EffectTheEnd", "wait 0.02");
		Assert.Contains("SendMessage AfterDiffRun has no receiver!", Log.ToString());
		Assert.Contains("SendMessage RunFrontEfn has no receiver!", Log.ToString());
		Assert.True(Shown(Hhor + "/mcm") && Get<Camera>(Hhor + "/mcm").enabled);
		Assert.Null(Find(Efc));
	}

	[Fact]
	public void TheEffectsEndWithTheRunMusic()
	{
		Rig();
		// DiffEffTheEnd ends the intro in one step, starting the run music at 0.1 as well.
		Run("active " + Efc + " 1", "call " + Efc + " DiffEffTheEnd", "wait 0.02");
		Assert.True(Get<AudioSource>(Hhor + "/music").isPlaying);
		Assert.Equal(0.1f, Get<AudioSource>(Hhor + "/music").volume, 4);
		Assert.True(Shown(Hhor + "/mcm"));
		Assert.Null(Find(Efc));
	}

	[Fact]
	public void AnimationStatesAreToldOnceInOrder()
	{
		Rig();
		// Each state is held for 0.05 s. Even though states repeat, BCWakeUped and BCSetRunScene
		// are each sent once, with the wake-up first.
		foreach (string state in new[] { "pass", "wakeuprun", "wakeuprun", "run", "pass", "wakeuprun", "pass" })
			Run("play " + Runner + " " + state, "wait 0.05");
		Assert.Equal(1, Count("SendMessage BCWakeUped"));
		Assert.Equal(1, Count("SendMessage BCSetRunScene"));
		Assert.True(Log.ToString().IndexOf("BCWakeUped") < Log.ToString().IndexOf("BCSetRunScene"));
	}

	[Fact]
	public void TutorialPromptsAndGestureImages()
	{
		Rig();
		Run("active " + Tutui + " 1");
		string[] states = { "right", "left", "upper", "downer", "upper", "right", "left", "upper", "sndby" };
		string[] texts = { "Scroll right to switch.", "Scroll left to switch.", "Scroll up to switch.", "Scroll down to switch.", "Scroll up to hit.", "Scroll right to switch.", "Scroll left to switch.", "Scroll up to jump.", "Scroll up to jump." };
		for (int id = 1; id <= 9; id++)
		{
			Run("call " + Tutui + " BCSetUi " + id);
			Assert.Equal(states[id - 1], State(Tutui));
			Assert.Equal(texts[id - 1], Get<Text>(Tutui + "/text").text);
		}
		// lisanid 8 switches the prompt for id 5 to Turkish.
		PlayerPrefs.SetInt("lisanid", 8);
		Run("call " + Tutui + " BCSetUi 5");
		Assert.Equal("Vurmak için yukarı kaydır.", Get<Text>(Tutui + "/text").text);

		Transform graui = Find(Tutui + "/graui").transform;
		// Each row gives an image id, the expected position of graui, its x scale (negative when
		// mirrored) and the tut sprite it should show. Ids 7 and 10 share the centre and the
		// sprite but differ in scale.
		var images = new (int id, Vector3 at, float scale, string sprite)[]
		{
			(4, new Vector3(0, -16, 0), 1, "tut/3"), (3, new Vector3(0, 16, 0), 1, "tut/2"), (2, new Vector3(-32, 0, 0), -1, "tut/1"), (1, new Vector3(32, 0, 0), -1, "tut/1"),
			(9, new Vector3(0, 0, 0), 1, "tut/0"), (2, new Vector3(-32, 0, 0), -1, "tut/1"), (7, new Vector3(0, 0, 0), -1, "tut/0"), (10, new Vector3(0, 0, 0), 1, "tut/0"),
		};
		foreach (var image in images)
		{
			Run("call " + Tutui + " SetGTImge " + image.id);
			Near(image.at, graui.localPosition);
			Assert.Equal(image.scale, graui.localScale.x);
			Assert.Equal(image.sprite, Get<Image>(Tutui + "/graui").sprite.name);
		}
		Assert.Equal("gright", State(Tutui));
		Assert.True(Shown(Tutui + "/con"));
		// With con hidden, id 10 keeps it hidden; GravitutyHok then moves the prompt to gup.
		Run("active " + Tutui + "/con 0", "call " + Tutui + " SetGTImge 10");
		Assert.False(Shown(Tutui + "/con"));
		Run("call " + Tutui + " GravitutyHok");
		Assert.Equal("gup", State(Tutui));
	}

	[Fact]
	public void AreaManagerPlacesItsAreaAtStart()
	{
		Start();
		// The area manager puts its area 1024 along x from itself at start.
		Near(new Vector3(1024, 0, 0), Find("areamanager/area").transform.localPosition);
	}

	[Fact]
	public void SmallScreensUseTheNoShadowMaterial()
	{
		try
		{
			// A screen height of 1024 leaves changemat without a material, while 1023 gives it
			// nosh. The finally block restores the default 720 for later tests.
			foreach (var (height, material) in new[] { (1024, (string)null), (1023, "nosh") })
			{
				Screen.width = 1280;
				Screen.height = height;
				Start();
				Assert.Equal(material, Get<Renderer>("changemat").material?.name);
			}
		}
		finally { Screen.height = 720; }
	}

	[Fact]
	public void MoversTurnersAndTheLoopingSound()
	{
		// After one second, refcam is at z 240, bomb is at z 512, and lookat faces mainroot.
		// audioplay has played past 0.9 s; half a second later it is still playing but below 0.6
		// s, so it looped.
		Start(1f);
		Assert.Equal(240f, Find("refcam").transform.position.z, 1);
		Assert.Equal(512f, Find("bomb").transform.position.z, 1);
		Transform look = Find("lookat").transform;
		Near((Find("mainroot").transform.position - look.position).normalized, look.TransformDirection(Vector3.forward), 0.001f);
		AudioSource sound = Get<AudioSource>("audioplay");
		Assert.True(sound.isPlaying && sound.time > 0.9f);
		Run("wait 0.5");
		Assert.True(sound.isPlaying && sound.time < 0.6f);
	}
}
