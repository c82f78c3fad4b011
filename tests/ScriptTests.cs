using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void Job16_SetSpeedPicksTheClipBySpeed()
	{
		Play.Fresh();
		Animation soldier = Animated("shoot", "idle", "walk", "run");
		Animation soldier1 = Animated("shoot", "idle", "walk", "run");
		Animation zombie = Animated("ZombieAttack", "ZombieIdleA", "ZombieLimpWalk", "ZombieRun");
		soldier.gameObject.AddComponent<AIAnimation>();
		soldier1.gameObject.AddComponent<AIAnimation1>();
		zombie.gameObject.AddComponent<ZombieAnimator>();
		Engine.Frame();
		Assert.Equal(WrapMode.Once, soldier["shoot"].wrapMode);
		Assert.Equal(-1, zombie["ZombieRun"].layer);

		foreach (Animation a in new[] { soldier, soldier1 })
		{
			a.SendMessage("SetSpeed", 2);
			Assert.True(a["run"].enabled);
			a.SendMessage("SetSpeed", 1);
			Assert.True(a["idle"].enabled);
			Assert.False(a["run"].enabled);
		}
		foreach (var (speed, clip) in new[] { (4f, "ZombieRun"), (3f, "ZombieLimpWalk"), (0f, "ZombieIdleA") })
		{
			zombie.SendMessage("SetSpeed", speed);
			Assert.True(zombie[clip].enabled, clip);
		}
	}

	[Fact]
	public void Job22_MeshesAreSplitCachedAndCleanedUp()
	{
		Triangles.Cleanup();
		Mesh[] meshes = Triangles.GetMeshes(1000, 100);
		Assert.Equal(5, meshes.Length);
		Assert.Equal(21666 * 3, meshes[0].vertices.Length);
		Assert.Equal(13336 * 3, meshes[4].triangles.Length);
		Assert.Equal(new Vector3(-1, -1, 1), meshes[0].vertices[2]);
		Assert.Equal(new Vector2(0.666f, 0.21f), meshes[1].uv2[0], (a, b) => Mathf.Abs(a.x - b.x) < 1e-3f && Mathf.Abs(a.y - b.y) < 1e-3f);
		Assert.Same(meshes, Triangles.GetMeshes(100, 1000));

		Object.DestroyImmediate(meshes[2]);
		Assert.False(Triangles.HasMeshes());
		Mesh[] rebuilt = Triangles.GetMeshes(100, 1000);
		Assert.NotSame(meshes, rebuilt);

		Triangles.Cleanup();
		Assert.False(Triangles.HasMeshes());
		Assert.True(rebuilt[0] == null);
	}

	private static Animation Animated(params string[] clips)
	{
		Animation animation = new GameObject("Animated").AddComponent<Animation>();
		foreach (string clip in clips) animation.AddClip(new AnimationClip { name = clip }, clip);
		return animation;
	}
}
