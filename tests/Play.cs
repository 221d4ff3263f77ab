using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh at a scene through the example's own builders, and types lines into it.
/// </summary>
public static class Play
{
	public static string s_DataPath;

	public static void Start(string scene, bool keepSave = false)
	{
		Host.Reset();
		if (!keepSave)
			s_DataPath = Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = s_DataPath;
		Scenes.Start(scene);
	}

	// A level built in the test, as a scene would hold it.
	public static void Start(System.Action level)
	{
		Host.RegisterScene("Level", level);
		Start("Level");
	}

	public static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute(line);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
}
