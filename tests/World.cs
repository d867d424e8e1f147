using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the example's objects, freshly built, with a save folder of its own.
/// </summary>
public abstract class World
{
	protected World()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Reload();
	}

	/// <summary>Unloads every object and builds the scene anew, as a scene load does.</summary>
	protected static void Reload()
	{
		SceneManager.LoadScene("test");
		Engine.Frame();
		Scene.Build();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	/// <summary>What the commands print.</summary>
	protected static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Run(lines); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	protected static void Frame() { Program.Wait(Time.deltaTime); }

	/// <summary>Runs frames until done, one second at the most.</summary>
	protected static void FrameUntil(Func<bool> done)
	{
		for (int i = 0; i < 60 && !done(); i++) Frame();
	}

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
