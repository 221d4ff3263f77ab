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
	// The tests' own save folder; each test but one that keeps it starts with no save.
	private static readonly string s_DataPath = Path.Combine(Path.GetTempPath(), "game-tests");

	public static void Start(string scene, bool keepSave = false)
	{
		Host.Reset();
		Application.persistentDataPath = s_DataPath;
		if (!keepSave)
			File.Delete(Path.Combine(Application.persistentDataPath, "playerInfo.dat"));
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
