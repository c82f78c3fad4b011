using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part in the tests: a fresh engine with the example's scenes.</summary>
public static class Play
{
	public static void Fresh()
	{
		Engine.Reset();
		Engine.rethrow = true;
		Scenes.Register();
	}

	/// <summary>
	/// Into the flight level as a player gets there: the menu seeds the settings, its level button
	/// picks the first start, the given settings follow, then the level is built and started.
	/// </summary>
	public static GameObject Level(params (string key, int value)[] settings)
	{
		Fresh();
		Engine.Load(1);
		Engine.Frame();
		PlayerPrefs.SetInt("CurrentSelectLevel", 1);
		foreach (var (key, value) in settings) PlayerPrefs.SetInt(key, value);
		Engine.Load(2);
		Engine.Frame();
		return GameObject.Find("Drone");
	}
}
