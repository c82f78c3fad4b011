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
}
