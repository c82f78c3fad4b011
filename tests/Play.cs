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

	/// <summary>Runs the frames and counts those in which the condition turns true.</summary>
	public static int Rises(int frames, System.Func<bool> condition)
	{
		int rises = 0;
		for (int i = 0; i < frames; i++)
		{
			bool before = condition();
			Engine.Frame();
			if (!before && condition()) rises++;
		}
		return rises;
	}

	public static void Hold(string key, float seconds)
	{
		Input.held.Add(key);
		Engine.Run(seconds);
		Input.held.Remove(key);
	}

	/// <summary>One finger on each stick, at x and y of its half size from the centre.</summary>
	public static void Touch(params (Joystick stick, float x, float y)[] fingers)
	{
		Input.touches = new Touch[fingers.Length];
		for (int i = 0; i < fingers.Length; i++)
		{
			Rect r = fingers[i].stick.guiTexture.GetScreenRect();
			Input.touches[i] = new Touch { fingerId = i, tapCount = 1,
				position = new Vector2(r.x + r.width / 2 * (1 + fingers[i].x), r.y + r.height / 2 * (1 + fingers[i].y)) };
		}
	}
}

/// <summary>Takes ApplyDamage, as the game's damageable objects do.</summary>
public class Target : MonoBehaviour
{
	public float damage;
	public int hits;

	public void ApplyDamage(float amount)
	{
		damage += amount;
		hits++;
	}
}
