using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts scene 0 as the host does, from the prefs it sets, with the engine's log captured.</summary>
public abstract class SceneTest
{
	protected readonly StringWriter Log = new StringWriter();

	protected SceneTest()
	{
		Console.SetError(Log);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Input.keysDown.Clear();
		PlayerPrefs.DeleteAll();
		BCHomeArea.letstoevent = 0;
		BCSceneManager.stareaid = 0;
	}

	/// <summary>A later launch: the defaults were written and the tutorial is done.</summary>
	protected static void Returning(int whstty)
	{
		PlayerPrefs.SetInt("saved", 1);
		PlayerPrefs.SetInt("tutype", 1);
		PlayerPrefs.SetInt("whstty", whstty);
		PlayerPrefs.SetString("character0", "EAGLE HEAD;0;1;1;0;0;0;1;");
	}

	protected static void Start(float seconds = 0.1f)
	{
		Host.Start();
		Host.Frames(seconds);
	}

	protected static string Run(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string c in commands) Host.Run(c, output);
		return output.ToString();
	}

	protected static GameObject Find(string path) => Host.Find(path);
	protected static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();
	protected static string State(string path) => Get<Animator>(path).state;
	protected static bool Shown(string path) => Find(path).activeInHierarchy;

	/// <summary>A box tagged as level geometry would be, at a world position.</summary>
	protected static GameObject Box(string tag, Vector3 at, Vector3 size)
	{
		var box = new GameObject(tag) { tag = tag };
		box.AddComponent<BoxCollider>().size = size;
		box.transform.position = at;
		return box;
	}

	protected int Count(string text) => Log.ToString().Split(text).Length - 1;

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
		Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + ", got " + actual);
}

/// <summary>Stands where a script outside this code would take a message, and writes down what it got.</summary>
public class Spy : MonoBehaviour
{
	public readonly List<string> Got = new List<string>();
	void BCSetValues(int[] values) => Got.Add("BCSetValues " + string.Join(",", values));
	void FillPauseScene(int[] values) => Got.Add("FillPauseScene " + string.Join(",", values));
	void BCWriteGem(int count) => Got.Add("BCWriteGem " + count);
	void BCGoSide(int side) => Got.Add("BCGoSide " + side);
	void BCSetSide(int hill) => Got.Add("BCSetSide " + hill);
	void SetRooCount(int[] values) => Got.Add("SetRooCount " + string.Join(",", values));
	void SetGoRoos(int[] values) => Got.Add("SetGoRoos " + string.Join(",", values));
}
