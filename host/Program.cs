using System;
using UnityEngine;

/// <summary>The Unity player's place: prefs from $PLAYERPREFS (or playerprefs.txt), scene 0, then one command a line.</summary>
public static class Program
{
	public static void Main()
	{
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		PlayerPrefs.Load(prefs);
		Host.Start();
		for (string line; (line = Console.ReadLine()) != null;) Host.Run(line, Console.Out);
		PlayerPrefs.Save(prefs);
	}
}
