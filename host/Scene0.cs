/*
 * Builds scene 0 as a tree of objects named by slash paths, adding the project's components and
 * filling their inspector fields in callbacks. Go looks each path up through Host.Find and creates
 * only what is missing, parents first, so naming a path again reuses the object already made.
 * Objects under the UI roots get a RectTransform. Host runs Build inside Engine.BuildScene, which
 * holds back Awake and OnEnable until the whole tree exists and then wakes only active objects, so
 * Hide marks objects to stay asleep. A callback that reads another component through GetComponent
 * needs that component added earlier.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 as the scripts look it up: the project's components on a path of objects, their fields set where they
/// are added. No level art: the level pieces are empty, and the tutorial course is boxes tagged as the mover expects.
/// </summary>
public static class Scene0
{
	/// <summary>
	/// These are path prefixes, not only roots: homearea itself gets a plain Transform, while
	/// homearea/mission and everything under it get RectTransforms.
	/// </summary>
	static readonly string[] UiRoots = { "maincvs", "ingacvs", "finalcvs", "homearea/mission" };

	/// <summary>The object at a path of names, made with its parents where missing (a RectTransform under a canvas).</summary>
	static GameObject Go(string path)
	{
		GameObject at = Host.Find(path);
		if (at != null) return at;
		// With no slash, cut is -1, so the whole path is the name and the object stays a root.
		int cut = path.LastIndexOf('/');
		string name = path.Substring(cut + 1);
		// Matching r + "/" stops a root whose name merely begins with maincvs from counting as
		// under it. The transform type is fixed at creation and cannot change later.
		bool ui = UiRoots.Any(r => path.StartsWith(r + "/") || path == r);
		at = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// The parent chain is made recursively before this object joins it. Go("a/b/c") on an
		// empty scene makes c, then b, then a, and then links them.
		if (cut > 0) at.transform.parent = Go(path.Substring(0, cut)).transform;
		at.transform.localPosition = new Vector3(0, 0, 0);
		return at;
	}

	static T Add<T>(string path, Action<T> set = null) where T : Component
	{
		// Always adds another component, even if the object already has one of that type;
		// GetComponent then returns the first one.
		T c = Go(path).AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static Transform T(string path) => Go(path).transform;
	static RectTransform R(string path) => (RectTransform)Go(path).transform;
	/// <summary>
	/// AudioSource.isPlaying here is true for the clip's length after Play, so the length passed in
	/// sets how long the sound counts as playing, for example 0.3 s on hhor.
	/// </summary>
	static AudioSource Sound(string path, float length) => Add<AudioSource>(path, a => a.clip = new AudioClip { name = path, length = length });
	static void Hide(params string[] paths) { foreach (string p in paths) Go(p).SetActive(false); }
	static void At(string path, float x, float y, float z) => T(path).localPosition = new Vector3(x, y, z);

	/// <summary>A box collider of the given size at a place, tagged.</summary>
	static void Box<C>(string path, string tag, float x, float y, float z, float sx, float sy, float sz) where C : Collider
	{
		// Size is the full extent, centred on the position. The ground at (1024, -28, 3000) with
		// size (512, 20, 8000) spans y -38..-18 and z -1000..7000, so its top lies 10 below y -8.
		At(path, x, y, z);
		Go(path).tag = tag;
		// A MeshCollider takes the same size field as a BoxCollider here.
		Add<C>(path, c => c.size = new Vector3(sx, sy, sz));
	}

	public static void Build()
	{
		const string hhor = "mainroot/hver/hhor", runner = hhor + "/head/runmanager/runner";
		const string mission = "homearea/mission", info = mission + "/info";

		// The run's rig: lanes, intro effects and music, the placeholder runner, ground following.
		Add<Animator>(hhor);
		// Fields can be filled with objects made inside the callback. Sound adds an AudioSource to
		// hhor itself, and T creates runmanager before runner is made under it.
		Add<BCHorizontalManager>(hhor, h => { h.runmanager = T(hhor + "/head/runmanager"); h.swifx = Sound(hhor, 0.3f); });
		Add<Animator>(hhor + "/efc");
		Sound(hhor + "/efc", 2f);
		Add<BCEfcManager>(hhor + "/efc", e =>
		{
			e.exps = new[] { T(hhor + "/efc/exp0"), T(hhor + "/efc/exp1") };
			e.bfx = Sound(hhor + "/efc/bfx", 1f).transform;
			e.mcm = Add<Camera>(hhor + "/mcm", c => c.enabled = false).transform;
			e.runmfx = Sound(hhor + "/music", 120f);
		});
		// These are hidden after their setters ran, so they keep their components but get no Awake
		// or OnEnable when the build ends. They wake when something activates them.
		Hide(hhor + "/efc", hhor + "/efc/exp0", hhor + "/efc/exp1", hhor + "/mcm");
		Add<Animator>(runner);
		Add<MeshRenderer>(runner + "/shadow");
		Add<BCActionAnims>(runner + "/body");
		Go(runner + "/smoke");
		Add<BCCenterOfGravity>(hhor + "/head/cofgiy", c => c.runmanager = T(hhor + "/head/runmanager"));

		// Cameras and light.
		Go("ehead");
		Add<Camera>("charcamera");
		Add<Light>("charlight");
		// Camera.main looks for this tag, so playcam is the main camera while it is active.
		Add<Camera>("playcam").tag = "MainCamera";

		// The home menu canvas.
		Add<Canvas>("maincvs");
		Add<Animator>("maincvs");
		Add<BCButtonsLisans>("maincvs/labels");
		foreach (string b in new[] { "mmode", "events", "characters", "shop" }) Add<Text>("maincvs/labels/" + b + "/text");
		Add<BCSetBupper>("maincvs/bupper", b => b.txt = new[] { Add<Text>("maincvs/bupper/iso"), Add<Text>("maincvs/bupper/gem") });
		Add<Animator>("maincvs/charbtn");
		// GetComponent finds the Canvas added to maincvs above; moved before that line, it would
		// give null.
		Add<BCCharButton>("maincvs/charbtn", b => { b.home = T("homearea"); b.main = Go("maincvs").GetComponent<Canvas>(); });
		Add<Animator>("maincvs/arrower");
		Add<ProductParameters>("maincvs/shop", p => { p.shophead = T("maincvs/shop"); p.sfx = Sound("maincvs/shop", 0.2f); });
		Add<CardProducts>("maincvs/cardshop", p => p.sfx = Sound("maincvs/cardshop", 0.2f));
		string[] cardPrices = { "scp", "acp", "gcp" };
		for (int i = 0; i < 3; i++)
		{
			foreach (string shop in new[] { "maincvs/shop/", "maincvs/cardshop/" })
			{
				string pack = shop + i;
				// Packs 0, 1 and 2 sit at x 320, 640 and 960, y 360, each with a 200 by 200 2D
				// box. With the parents at the origin, a tap at (640, 360) falls inside pack 1 (x
				// 540..740, y 260..460) once its shop is active.
				At(pack, 320 * (i + 1), 360, 0);
				Add<Image>(pack);
				Add<Animator>(pack);
				Add<BoxCollider2D>(pack, c => c.size = new Vector2(200, 200));
			}
			Add<Text>("maincvs/shop/" + i + "/pac");
			// Each shop price sits under a child named like the pack, as in
			// maincvs/shop/1/1/price. The card shop uses cardPrices instead, as in
			// maincvs/cardshop/1/acp/price.
			Add<Text>("maincvs/shop/" + i + "/" + i + "/price");
			Add<Text>("maincvs/shop/" + i + "/cou");
			Add<Text>("maincvs/cardshop/" + i + "/" + cardPrices[i] + "/price");
			Add<Image>("maincvs/cardreveal/" + i);
			Add<Button>("maincvs/cardreveal/" + i);
			Add<Text>("maincvs/cardreveal/" + i + "/img/mxt");
			Hide("maincvs/cardreveal/" + i + "/img");
		}
		Add<CurnerCard>("maincvs/cardreveal", c => c.swipp = Sound("maincvs/cardreveal", 0.5f));
		Add<Animator>("maincvs/cards");
		Add<BCCopyGone>("maincvs/cards/deck/row/card");
		Add<Image>("maincvs/cards/deck/row/card/gr");
		Add<Animator>("maincvs/cards/deck/row/card/gr", a => a.enabled = false);
		Add<Animator>("maincvs/cards/deck/row/press");
		Add<BCImgePressed>("maincvs/cards/deck/row/press", p => { p.head = T("maincvs/cards/deck/row/card"); p.fuhe = T("maincvs/cards"); });
		Go("maincvs/activities");
		Add<Animator>("maincvs/gift");
		Add<EventGift>("maincvs/gift");
		Go("maincvs/gift/copy");
		Add<Animator>("maincvs/sfactor");
		Add<BCSFactor>("maincvs/sfactor", f => f.sfx = Sound("maincvs/sfactor", 0.5f));
		// Because the shop children are hidden as well as maincvs, showing maincvs later still
		// leaves shop, cardshop and cardreveal inactive until each is shown.
		Hide("maincvs", "maincvs/shop", "maincvs/cardshop", "maincvs/cardreveal");

		// The in-game canvas: mission panel, continue and pause screens, tutorial prompts, power-up bar.
		Add<Canvas>("ingacvs");
		Add<Animator>("ingacvs");
		Add<AdmobAd>("ingacvs");
		Add<Image>("ingacvs/ingame/mission/imge");
		Go("ingacvs/continue");
		Go("ingacvs/paused");
		Add<Animator>("ingacvs/tutui");
		Add<BCTutUi>("ingacvs/tutui", t => t.wart = Add<Text>("ingacvs/tutui/text"));
		Add<Image>("ingacvs/tutui/graui");
		Go("ingacvs/tutui/con");
		Add<Image>("ingacvs/objebar/green");
		Add<BCObjeBar>("ingacvs/objebar", b => b.shid = T("ingacvs/shid"));
		Hide("ingacvs/ingame/mission", "ingacvs/paused", "ingacvs/tutui", "ingacvs/tutui/con", "ingacvs/objebar", "ingacvs/shid");

		// The end screens.
		Add<Canvas>("finalcvs");
		Add<Animator>("finalcvs");
		foreach (string s in new[] { "GameScore", "MissionFailed", "MissionCom" }) Go("finalcvs/" + s);

		// The level pieces that the scene manager copies, and the hangar.
		foreach (string piece in new[] { "indoor", "scndlab", "gravity", "hupper", "hangar" }) Hide(piece);

		// The tutorial course ahead of the rig's start at (1024, -8, 0): ground 10 below the rig and one obstacle of each
		// prompt on the runner's lane, then the end.
		Box<BoxCollider>("course/ground", "gro", 1024, -28, 3000, 512, 20, 8000);
		Box<BoxCollider>("course/rmb", "rmb", 1024, 16, 800, 64, 64, 16);
		Box<MeshCollider>("course/car", "car", 1024, 16, 1600, 64, 64, 16);
		Box<BoxCollider>("course/ust", "ust", 1024, 16, 2400, 64, 64, 16);
		Box<BoxCollider>("course/dst", "dst", 1024, 16, 3200, 64, 64, 16);
		Box<BoxCollider>("course/endof", "endof", 1024, 16, 4000, 64, 64, 16);

		// The home menu, mission selection and character selection.
		Go("homearea/home");
		Go("homearea/home/campoint/flame").SetActive(false);
		Add<Animator>(mission);
		Add<ScrollRect>(mission + "/scroller");
		Add<Image>(mission + "/scroller/groups/left", l => l.enabled = false);
		for (int t = 0; t < 3; t++)
		{
			string team = mission + "/scroller/groups/team" + t;
			Add<Image>(team + "/n/down");
			Go(team + "/n/roo");
			Go(team + "/n/up");
			Add<Animator>(team + "/f");
			Add<Image>(team + "/f/up/imge");
			// n and its children are hidden one by one, so activating n alone still leaves roo and
			// up inactive.
			Hide(team + "/n", team + "/n/roo", team + "/n/up", team + "/f");
		}
		Add<Image>(info + "/mimge/imge");
		Add<Text>(info + "/play/imge/play");
		Add<SetMissionData>(mission, m =>
		{
			m.groups = R(mission + "/scroller/groups");
			// icntrllr uses T because manager lies outside the UI roots. This call also creates
			// manager before BCSceneManager is added to it below.
			m.icntrllr = T("manager");
			// R casts to RectTransform, which holds only for paths under a UI root. team0 to team2
			// qualify; any other path would throw InvalidCastException.
			m.refs = Enumerable.Range(0, 3).Select(t => R(mission + "/scroller/groups/team" + t)).ToArray();
			m.tags = new[] { Add<Text>(info + "/title"), Add<Text>(info + "/text") };
			m.bactxt = Add<Text>(mission + "/back/text");
			m.whosh = Sound(mission, 0.5f);
		});
		Add<BCBackButton>(mission + "/back", b => b.home = T(mission));
		for (int i = 0; i < 7; i++)
		{
			string player = "homearea/fusion/players/" + i;
			Add<Animator>(player);
			Add<BCChaWeapon>(player, w =>
			{
				w.weapons = new[] { T(player + "/weapon" + i) };
				w.sofiso = w.electric = Add<ParticleSystem>(player + "/fx");
			});
			Add<MeshRenderer>(player + "/shadow");
			Add<SkinnedMeshRenderer>(player + "/surface");
			Go("homearea/fusion/select/char" + i).SetActive(i == 0);
		}
		Add<BCSelectChar>("homearea/fusion/select");
		Add<BCBackButton>("homearea/fusion/back", b => b.home = T("homearea"));
		Hide(mission, "homearea/fusion");
		Add<BCHomeArea>("homearea", h =>
		{
			h.manager = T("manager");
			h.mainroot = T("mainroot");
			h.ehead = T("ehead");
			h.charcamera = Go("charcamera").GetComponent<Camera>();
			h.charlight = Go("charlight").GetComponent<Light>();
			h.defrun = T(runner);
			h.maincvs = Go("maincvs").GetComponent<Canvas>();
		});

		Add<BCSceneManager>("manager", m =>
		{
			m.maincvs = R("maincvs");
			m.ingacvs = R("ingacvs");
			m.myhome = T("homearea");
			m.finalcvs = T("finalcvs");
			m.mainroot = T("mainroot");
			m.playcam = Go("playcam").GetComponent<Camera>();
			m.indoor = T("indoor");
			m.scndlab = T("scndlab");
			m.hangar = T("hangar");
			m.gravity = T("gravity");
			m.hupper = T("hupper");
		});
		Add<GoogleAnalytics>("analytics");

		// One object for each remaining script.
		Add<BCAreaManager>("areamanager", m => m.area = new[] { T("areamanager/area") });
		Add<BCAudioPlay>("audioplay", p => p.bend = Sound("audioplay", 1f));
		Add<BCBombActive>("bomb");
		Add<MeshRenderer>("changemat");
		Add<BCChangeMat>("changemat", c => c.nosh = new Material { name = "nosh" });
		Add<RefCamGo>("refcam");
		Add<BCLookAtRun>("lookat", l => l.rusher = T("mainroot"));
		At("lookat", 1024, 64, -256);
	}
}
