/*
 * Attaches single game scripts to hand-built objects, or loads scenes through Play, and checks
 * what they visibly do to animations, meshes, screen effects, AI movement, explosions, kill zones
 * and the log. The scripts are driven by SendMessage calls or by running frames. Play.Fresh resets
 * the engine first, so each test sees only its own objects. The Target helper records ApplyDamage
 * calls as a hit count and summed damage.
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void SetSpeedPicksTheClipBySpeed()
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
		// Each pair is a speed and the clip it must enable: 4 runs, 3 limp-walks, 0 idles.
		foreach (var (speed, clip) in new[] { (4f, "ZombieRun"), (3f, "ZombieLimpWalk"), (0f, "ZombieIdleA") })
		{
			zombie.SendMessage("SetSpeed", speed);
			Assert.True(zombie[clip].enabled, clip);
		}
	}

	[Fact]
	public void MeshesAreSplitCachedAndCleanedUp()
	{
		Triangles.Cleanup();
		// 1000 by 100 makes 100000 triangles. They are split as four meshes of 21666 and a last
		// one of 13336 (4 × 21666 + 13336 = 100000), and each triangle has its own three vertices.
		Mesh[] meshes = Triangles.GetMeshes(1000, 100);
		Assert.Equal(5, meshes.Length);
		Assert.Equal(21666 * 3, meshes[0].vertices.Length);
		Assert.Equal(13336 * 3, meshes[4].triangles.Length);
		Assert.Equal(new Vector3(-1, -1, 1), meshes[0].vertices[2]);
		System.Func<Vector2, Vector2, bool> near = (a, b) => Mathf.Abs(a.x - b.x) < 1e-3f && Mathf.Abs(a.y - b.y) < 1e-3f;
		Assert.Equal(new Vector2(0.666f, 0.21f), meshes[1].uv2[0], near);
		// The same arguments return the very same cached array, while swapped arguments build a
		// new set whose uv2 values differ.
		Assert.Same(meshes, Triangles.GetMeshes(1000, 100));
		Mesh[] swapped = Triangles.GetMeshes(100, 1000);
		Assert.Equal(new Vector2(0.66f, 0.216f), swapped[1].uv2[0], near);

		// Destroying one mesh of the set makes HasMeshes false, so the next call builds a fresh
		// array instead of returning the damaged one.
		Object.DestroyImmediate(swapped[2]);
		Assert.False(Triangles.HasMeshes());
		Mesh[] rebuilt = Triangles.GetMeshes(100, 1000);
		Assert.NotSame(swapped, rebuilt);

		Triangles.Cleanup();
		Assert.False(Triangles.HasMeshes());
		// Unity's overloaded == makes a destroyed mesh compare equal to null, which shows that
		// Cleanup destroyed the meshes it had built.
		Assert.True(rebuilt[0] == null);
	}

	[Fact]
	public void CamOverBurstsAfter60FramesThen240To599Apart()
	{
		Play.Fresh();
		Engine.Load(1);
		GUITexture fx = GameObject.Find("CamOver").GetComponent<GUITexture>();
		// Rises counts off-to-on changes of the enabled flag, so each count is one burst start,
		// not the number of frames the effect stays visible.
		int Bursts(int frames) => Play.Rises(frames, () => fx.enabled);
		Assert.Equal(0, Bursts(60));
		Assert.Equal(1, Bursts(1));
		Assert.True(fx.audio.isPlaying);
		Assert.InRange(fx.audio.pitch, 0.9f, 1.1f);
		Engine.Run(0.5f);
		Assert.False(fx.enabled);
		Assert.Equal(0, Bursts(214));
		int wait = 1;
		while (Bursts(1) == 0 && wait < 400) wait++;
		Assert.InRange(wait, 2, 361);

		GameObject drone = Play.Level();
		// Loading the level replaces the scene, so the effect must be found again. Once the drone
		// is destroyed, no burst comes in 700 frames.
		fx = GameObject.Find("CamOver").GetComponent<GUITexture>();
		Assert.Equal(1, Bursts(61));
		Object.Destroy(drone);
		Assert.Equal(0, Bursts(700));
	}

	[Fact]
	public void FullScreenOverscansTheWidth()
	{
		Play.Fresh();
		Screen.width = 1000;
		Screen.height = 600;
		GUITexture texture = new GameObject("Vignette").AddComponent<GUITexture>();
		texture.gameObject.AddComponent<Full_screen>();
		Engine.Frame();
		Screen.width = 1280;
		Screen.height = 720;
		// The screen size changes after the only frame, so the inset asserted here is the one set
		// for 1000 by 600: height 600, y at minus half of that, and width 1100, a tenth wider than
		// the screen.
		Assert.Equal(-526.3f, texture.pixelInset.x, 1);
		Assert.Equal(-300, texture.pixelInset.y);
		Assert.Equal(1100, texture.pixelInset.width, 3);
		Assert.Equal(600, texture.pixelInset.height);
	}

	[Fact]
	public void BoatWakeAndEngineFollowTheSpeed()
	{
		Play.Fresh();
		GameObject boat = new GameObject("Boat"), wake = new GameObject("Wake");
		wake.transform.parent = boat.transform;
		AudioSource engine = boat.AddComponent<AudioSource>();
		Fx_lodka fx = boat.AddComponent<Fx_lodka>();
		fx.LodkaFxWater = wake;
		fx.SoundEngine_Def = new AudioClip { name = "Boat" };
		boat.AddComponent<AI_Drone_Simple>();
		Engine.Frame();
		Assert.False(wake.active || engine.isPlaying);
		Assert.True(engine.loop);

		// UpdateSpeed turns both the wake and the engine on. ChangeSpeed(0) then hides only the
		// wake, and FxWater switches the wake on its argument alone.
		boat.SendMessage("UpdateSpeed");
		Assert.True(wake.active && engine.isPlaying);
		Assert.Equal("Boat", engine.clip.name);
		fx.ChangeSpeed(0);
		Assert.False(wake.active);
		Assert.True(engine.isPlaying);
		fx.FxWater(1);
		Assert.True(wake.active);
		fx.FxWater(0);
		Assert.False(wake.active);
	}

	[Fact]
	public void BotFollowsTheCubeAndLiftsBeforeAnObstacle()
	{
		Play.Fresh();
		GameObject cube = new GameObject("Cube") { tag = "Anim_Cube" }, bot = new GameObject("Bot");
		cube.transform.position = new Vector3(0, 0, 20);
		cube.transform.rotation = Quaternion.Euler(0, 45, 0);
		Rigidbody body = bot.AddComponent<Rigidbody>();
		body.useGravity = false;
		bot.AddComponent<BoxCollider>();
		bot.AddComponent<AI_Drone_01>();
		Engine.Frame();
		// After one frame the bot is at z 2 with the cube's 45 degree yaw and no upward velocity.
		Assert.Equal(2, bot.transform.position.z, 3);
		Assert.Equal(45, bot.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(0, body.velocity.y);

		new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 6);
		Engine.Frame();
		// A collider placed at z 6, ahead of the bot, must make it climb on the next frame.
		Assert.True(body.velocity.y > 0.1f);

		// Neither a far-off cube nor one just 2 ahead at the bot's height moves the bot forward.
		cube.transform.position = new Vector3(0, 0, 200);
		float z = bot.transform.position.z;
		Engine.Frame();
		Assert.Equal(z, bot.transform.position.z);
		cube.transform.position = new Vector3(0, bot.transform.position.y, z + 2);
		Engine.Frame();
		Assert.Equal(z, bot.transform.position.z);
	}

	[Fact]
	public void ZombieIdlesWalksToThePlayerAndAttacks()
	{
		Play.Fresh();
		GameObject player = new GameObject("Player") { tag = "Player" }, zombie = new GameObject("Zombie");
		Target target = player.AddComponent<Target>();
		player.transform.position = new Vector3(0, 0, 40);
		Animation animation = zombie.AddComponent<Animation>();
		NavMeshAgent agent = zombie.AddComponent<NavMeshAgent>();
		AI_NAV_Zomb ai = zombie.AddComponent<AI_NAV_Zomb>();
		ai.idleAnimation = new AnimationClip { length = 2 };
		ai.walkAnimation = new AnimationClip { length = 1 };
		ai.attackAnimation = new AnimationClip { length = 1.5f };
		ai.attackSound = new AudioClip { name = "Bite" };
		// With the player 40 away the zombie only idles. At 20 it walks 3.5 in one second, then
		// switches to attack with the agent off. One attack hits once for at most 10 and logs the
		// bite sound.
		Engine.Run(1);
		Assert.True(animation["idle"].enabled);
		Assert.Equal(0, zombie.transform.position.z);

		player.transform.position = new Vector3(0, 0, 20);
		Engine.Run(1);
		Assert.True(animation["walk"].enabled && agent.enabled);
		Assert.Equal(3.5f, zombie.transform.position.z, 1);
		Engine.Run(3.5f);
		Assert.True(animation["attack"].enabled);
		Assert.False(agent.enabled);
		Engine.Run(2.1f);
		Assert.Equal(1, target.hits);
		Assert.InRange(target.damage, 0, 10);
		Assert.Contains("Sound Bite", Debug.log);
	}

	[Fact]
	public void ExplosionsDamageByDistancePushAndGo()
	{
		Explode<DelayedExplosion>(40, 2);
		Explode<ExplosionForceDamage>(0, 1);
		Explode<ExplosionForceDamageCopy>(0, 1);
	}

	/// <summary>A crate with a body 2 from the blast's centre, a wall without one 3 away.</summary>
	private static void Explode<T>(float wallDamage, float lifetime) where T : Component, new()
	{
		// For every explosion type, the crate with a body takes 60 and is pushed outward along x.
		// The bodyless wall takes wallDamage from the caller: 40 for the delayed type and 0 for
		// the others.
		Play.Fresh();
		GameObject crate = new GameObject("Crate"), wall = new GameObject("Wall"), blast = new GameObject("Blast");
		crate.transform.position = new Vector3(2.5f, 0, 0);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>().useGravity = false;
		wall.transform.position = new Vector3(-3.5f, 0, 0);
		wall.AddComponent<BoxCollider>();
		Target crateHit = crate.AddComponent<Target>(), wallHit = wall.AddComponent<Target>();
		ParticleEmitter emitter = blast.AddComponent<ParticleEmitter>();
		blast.AddComponent<T>();
		Engine.Frame();
		Assert.Equal(60, crateHit.damage, 3);
		Assert.Equal(wallDamage, wallHit.damage, 3);
		Assert.True(crate.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.True(emitter.emit);
		// The emitter stops within half a second. The blast object lasts lifetime seconds, checked
		// 0.1 before and 0.1 after that point.
		Engine.Run(0.5f);
		Assert.False(emitter.emit);
		Engine.Run(lifetime - 0.1f);
		// Assert.True on the object relies on Unity's bool conversion, which turns false once the
		// object is destroyed.
		Assert.True(blast);
		Engine.Run(0.2f);
		Assert.False(blast);
	}

	[Fact]
	public void KillZoneDetonatesThePlayerAndDestroysTheRest()
	{
		Kill<InstantDeathCollider>();
		Kill<InstantDeathCollider1>();
	}

	private static void Kill<T>() where T : MonoBehaviour, new()
	{
		GameObject drone = Play.Level(), zone = new GameObject("Kill Zone"), car = new GameObject("Car"), wheel = new GameObject("Wheel");
		zone.AddComponent<T>().SendMessage("Reset");
		Assert.True(zone.GetComponent<Collider>().isTrigger);
		// After a frame, the drone entering the zone is neither marked dead nor destroyed. A wheel
		// entering destroys its parent car, which holds the Rigidbody, and a rock with no body is
		// itself destroyed.
		zone.SendMessage("OnTriggerEnter", drone.GetComponent<Collider>());
		Engine.Frame();
		Assert.False(drone.GetComponent<FPSPlayerDrone>().pDead);
		Assert.True(drone);

		car.AddComponent<Rigidbody>();
		wheel.transform.parent = car.transform;
		zone.SendMessage("OnTriggerEnter", wheel.AddComponent<BoxCollider>());
		Collider rock = new GameObject("Rock").AddComponent<BoxCollider>();
		zone.SendMessage("OnTriggerEnter", rock);
		Engine.Frame();
		Assert.False(car);
		Assert.False(rock.gameObject);
	}

	[Fact]
	public void PlantsStartTheirEffectOncePerRun()
	{
		GameObject drone = Play.Level(("isEnablePlants", 0));
		var contact = drone.GetComponent<Prop_fx_contact>();
		var player = drone.GetComponent<FPSPlayerDrone>();
		ParticleSystem leaves = contact.pParticleFx_Collision_Plants;
		Assert.False(leaves.gameObject.active);
		player.hitPoints = 100;
		// The terrain collider starts nothing. The palm starts the leaves, yet two stays in a row
		// cost only one hit point and one sound log, and a different plant after Stop costs one
		// more hit point.
		drone.SendMessage("OnTriggerStay", GameObject.Find("Terrain").GetComponent<Collider>());
		Assert.False(leaves.isPlaying);
		Collider palm = GameObject.Find("Palm_listya").GetComponent<Collider>();
		drone.SendMessage("OnTriggerStay", palm);
		drone.SendMessage("OnTriggerStay", palm);
		Assert.True(leaves.gameObject.active && leaves.isPlaying);
		Assert.Equal(99, player.hitPoints);
		Assert.Single(Debug.log, "Sound Plants");
		leaves.Stop();
		drone.SendMessage("OnTriggerStay", GameObject.Find("kust_box1").GetComponent<Collider>());
		Assert.Equal(98, player.hitPoints);
	}

	[Fact]
	public void VisibilityIsLogged()
	{
		Play.Fresh();
		GameObject tree = new GameObject("Tree");
		tree.AddComponent<Hide_if_invisible>();
		tree.SendMessage("OnBecameVisible");
		tree.SendMessage("OnBecameInvisible");
		// Each visibility message logs its word in the order it was received.
		Assert.Equal(new[] { "Visible", "Invisible" }, Debug.log);
	}

	private static Animation Animated(params string[] clips)
	{
		Animation animation = new GameObject("Animated").AddComponent<Animation>();
		foreach (string clip in clips) animation.AddClip(new AnimationClip { name = clip }, clip);
		return animation;
	}
}
