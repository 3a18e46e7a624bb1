/*
 * Gives each test a fresh run. Load writes the prefs, with spaces turned into newlines, to a
 * temporary file named by PLAYERPREFS, sets LANG, clears engine and game statics, captures console
 * output and loads the scene. Run then feeds text commands to Program.Command, and the lookups
 * resolve specs through Program.Find. All of this is shared static state, which is why test
 * parallelization is disabled.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Victory.Hockey;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the scene "hockey" through the start's builder and commands, as a new run of the start.</summary>
static class Game
{
	static StringWriter output;
	public static string Output { get { return output.ToString(); } }

	/// <summary>Loads the scene afresh with these PlayerPrefs ("key=value" words) and LANG.</summary>
	public static void Load(string prefs = "", string lang = "en_US.UTF-8")
	{
		string path = Path.Combine(Path.GetTempPath(), "victory-tests-prefs.txt");
		File.WriteAllText(path, prefs.Replace(' ', '\n'));
		Environment.SetEnvironmentVariable("PLAYERPREFS", path);
		Environment.SetEnvironmentVariable("LANG", lang);
		Engine.Reset();
		MenuManager.isFrench = false;
		TutorialScript.openedByPlay = false;
		// Nulls ScoreModel's private static thisModel so that no model carries over from an
		// earlier test.
		typeof(ScoreModel).GetField("thisModel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Console.SetOut(output = new StringWriter());
		Engine.SceneBuilder = Scene.Build;
		Application.LoadLevel("hockey");
	}

	/// <summary>Level 1 picked from the level select, placing on.</summary>
	public static void PlayLevel1(string prefs = "")
	{
		Load("seenTutorial=1 " + prefs);
		Run("click Play", "wait 0.5", "click Button");
	}

	public static void Run(params string[] commands)
	{
		foreach (var command in commands) Program.Command(command);
	}

	public static GameObject Find(string spec) { return Program.Find(spec); }
	public static bool Live(string spec) { return Find(spec) != null; }
	public static T Get<T>(string spec) where T : Component { return Find(spec).GetComponent<T>(); }
	public static string Sprite(string spec) { return Get<tk2dSprite>(spec).spriteName; }
	public static Vector3 At(string spec) { return Find(spec).transform.position; }

	/// <summary>
	/// At most 500 frames run, which is 10 s of game time at timeScale 1; after that the assert
	/// fails rather than the loop running forever.
	/// </summary>
	public static void WaitFor(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++) Engine.Frame();
		Assert.True(condition());
	}
}
