/*
 * Turns typed commands into input and frames for the stub engine running scene 0. Start points
 * Engine.loadLevel at Scene0.Build, so a level load of any number rebuilds the same scene, then
 * clears and builds the scene once. Input commands set Input fields and then step fixed 1/60 s
 * frames, one frame per input state, because Engine.Frame clears Input at its end. The show and
 * prefs commands only print. Find resolves slash paths for the commands and for Scene0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Runs scene 0 the way the Unity player would, taking a device's input as typed commands.</summary>
public static class Host
{
	public const float Step = 1f / 60f;

	/// <summary>Builds scene 0 afresh; a level load builds it again.</summary>
	public static void Start()
	{
		Engine.loadLevel = level => Engine.BuildScene(Scene0.Build);
		Engine.Clear();
		Engine.BuildScene(Scene0.Build);
	}

	public static void Frames(float seconds)
	{
		// Rounds to whole frames: wait 0.5 runs 30 frames, while wait 0.005 rounds to 0 and runs
		// none, as does a negative time.
		for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
	}

	/// <summary>The object at a path of names from a root, inactive ones included; null if there is none.</summary>
	public static GameObject Find(string path)
	{
		// Splits into at most two parts: "a/b/c" gives the root name "a" and the rest "b/c", which
		// Transform.Find follows. With duplicate root names, the first one wins.
		string[] names = path.Split('/', 2);
		Transform root = Engine.roots.Select(g => g.transform).FirstOrDefault(t => t.name == names[0]);
		Transform found = root == null || names.Length == 1 ? root : root.Find(names[1]);
		return found == null ? null : found.gameObject;
	}

	static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		Input.touches = new[] { new Touch { phase = phase, position = position, deltaPosition = delta } };
		// mouseButtonUp is true only on the frame of an Ended touch.
		Input.mouseButtonUp = phase == TouchPhase.Ended;
		Engine.Frame(Step);
	}

	public static void Run(string line, TextWriter output)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		// A missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException; both are reported below. The invariant culture makes the decimal point
		// always a dot.
		float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
		try
		{
			switch (a[0])
			{
			case "wait": Frames(F(1)); break;
			case "key":
				Input.keysDown.Add(Enum.Parse<KeyCode>(a[1], true));
				Engine.Frame(Step);
				break;
			case "tap":
				Touch(TouchPhase.Began, new Vector2(F(1), F(2)), new Vector2(0, 0));
				Touch(TouchPhase.Ended, new Vector2(F(1), F(2)), new Vector2(0, 0));
				break;
			case "swipe":
				Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2), by = new Vector2(F(1), F(2));
				Touch(TouchPhase.Began, from, new Vector2(0, 0));
				Touch(TouchPhase.Moved, from + by, by);
				Touch(TouchPhase.Ended, from + by, new Vector2(0, 0));
				break;
			case "call":
				// With no fourth word the message gets null; "1,2" sends int[] {1, 2}, and "5"
				// sends the int 5.
				object arg = a.Length < 4 ? null : a[3].Contains(',') ? a[3].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray() : int.Parse(a[3]);
				Find(a[1]).SendMessage(a[2], arg);
				break;
			case "active": Find(a[1]).SetActive(a[2] == "1"); break;
			case "play": Find(a[1]).GetComponent<Animator>().Play(a[2]); break;
			case "show":
				var tops = a.Length > 1 ? new[] { Find(a[1]).transform } : Engine.roots.Select(g => g.transform);
				foreach (Transform t in tops) Show(t, a.Length > 1 ? a[1] : t.name, output);
				break;
			case "prefs": foreach (string p in PlayerPrefs.Lines()) output.WriteLine(p); break;
			default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// Exception types other than these four are not caught and leave Run.
			Console.Error.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
	}

	static void Show(Transform t, string path, TextWriter output)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy) return;
		output.WriteLine(path + " " + t.position + Describe(t.gameObject));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name, output);
	}

	/// <summary>What a screen would show of an object.</summary>
	public static string Describe(GameObject g)
	{
		string s = "";
		if (g.GetComponent<Text>() is Text text) s += " text \"" + text.text + "\"";
		// A disabled Animator still shows, marked (off), but disabled images, cameras, lights and
		// renderers are left out. A fill appears only below 1; for example, 0.25 gives " fill
		// 0.25".
		if (g.GetComponent<Image>() is Image image && image.enabled)
			s += " image " + (image.sprite == null ? "none" : image.sprite.name) + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) : "");
		if (g.GetComponent<Animator>() is Animator anim) s += " animator " + (anim.state == "" ? "-" : anim.state) + (anim.enabled ? "" : " (off)");
		if (g.GetComponent<Camera>() is Camera cam && cam.enabled) s += " camera";
		if (g.GetComponent<Light>() is Light light && light.enabled) s += " light " + light.intensity.ToString(CultureInfo.InvariantCulture);
		if (g.GetComponent<Renderer>() is Renderer r && r.enabled) s += " renderer" + (r.material == null ? "" : " " + r.material.name);
		return s;
	}
}
