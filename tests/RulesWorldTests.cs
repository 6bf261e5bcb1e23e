/*
 * Unit tests for World target picking, spawner pairing and destructible respawning, as well as the
 * Player's repeat-collision damping, the EffectManager pool and skid-mark shrinking. Each test
 * builds its GameObjects by hand and usually keeps them inactive until their fields are set.
 * Engine.Run and Engine.Step advance time, and everything is destroyed in finally. Private members
 * are reached through reflection where only a full running scene would reach them otherwise.
 */
using System.Reflection;
using CyleBex;
using CyleBex.Utility;
using UnityEngine;
using Xunit;

public class RulesWorldTests
{
	// A building at x with its target zone on it.
	static Building BuildingAt(float x, Transform parent)
	{
		var building = new GameObject("Building");
		building.transform.SetParent(parent);
		building.transform.position = new Vector3(x, 0f, 0f);
		var zone = new GameObject("Target Zone");
		zone.transform.SetParent(building.transform);
		// The zone sits at the building's own position, so a building's distance from the origin
		// is just x.
		zone.transform.position = new Vector3(x, 0f, 0f);
		return new Building(building.transform, zone.transform);
	}

	// A World whose fields are set before it wakes.
	static World InactiveWorld()
	{
		var go = new GameObject("World");
		go.SetActive(false);
		var world = go.AddComponent<World>();
		// Empty arrays give every test a known starting world, whose parts it then replaces.
		world.Buildings = new Building[0];
		world.CollectibleSpawners = new CollectibleSpawner[0];
		world.Destructibles = new DestructibleData[0];
		return world;
	}

	[Theory]
	[InlineData(1.5f, true)]
	[InlineData(41.9f, true)]
	[InlineData(42f, false)]
	public void ATargetOtherThanTheCurrentIsPickedStrictlyWithinTheSearch_WidenedBy8FiveTimes(float x, bool found)
	{
		// A fixed seed makes the random pick the same on every run.
		Random.InitState(3);
		World world = InactiveWorld();
		try
		{
			// The current building at 0.5 is inside the first radius but never picked, so only the
			// other building decides the result. At 1.5 it is inside radius 2; at 41.9 it is
			// inside the last radius of 42; at exactly 42 it is not strictly within, so no
			// building is found.
			Building current = BuildingAt(0.5f, world.transform);
			Building other = BuildingAt(x, world.transform);
			world.Buildings = new[] { current, other };

			// Radii 2, 10, 18, 26, 34 and 42.
			Building target = world.GetRandomTarget(2f, Vector3.zero, current);
			Assert.True(target == (found ? other : default(Building)));
		}
		finally { Object.DestroyImmediate(world.gameObject); }
	}

	[Theory]
	[InlineData(1)]
	[InlineData(3)]
	[InlineData(4)]
	public void AWorldPairsEachOfItsSpawnersOnce(int spawners)
	{
		World world = InactiveWorld();
		try
		{
			world.CollectibleSpawners = new CollectibleSpawner[spawners];
			for (int i = 0; i < spawners; i++)
			{
				var s = new GameObject("Spawner " + i);
				s.transform.SetParent(world.transform);
				// Spawners sit 4 units apart along x. The counts 1, 3 and 4 cover a single spawner
				// and both odd and even numbers.
				s.transform.position = new Vector3(i * 4f, 0f, 0f);
				world.CollectibleSpawners[i] = s.AddComponent<CollectibleSpawner>();
			}
			// As GameManager.Init does; an overflowing pair array throws here.
			world.Initialize();
			Assert.True(world.IsInitialized);
		}
		finally { Object.DestroyImmediate(world.gameObject); }
	}

	[Fact]
	public void AKnockedDestructibleSlowsOnce_AndRespawnsOnlyAfterTheDelayWithThePlayerFarEnough()
	{
		// A time scale of 1 makes the seconds passed to Engine.Run equal game time.
		Time.timeScale = 1f;
		World world = InactiveWorld();
		var prop = new GameObject("Prop");
		prop.transform.position = new Vector3(0f, 0f, 0f);
		prop.AddComponent<MeshRenderer>();
		prop.AddComponent<BoxCollider2D>();
		var player = new GameObject("Player");
		// The player stays inactive so its own updates never run; only its position is read.
		player.SetActive(false);
		var gmObject = new GameObject("Game Manager");
		var gm = gmObject.AddComponent<GameManager>();
		// Only its Player is needed: no Start (the round's Init) and no Update.
		gm.enabled = false;
		gm.Player = player.AddComponent<Player>();
		try
		{
			world.DestructibleSpeedModifier = 0.6f;
			world.DestructibleRespawnDelay = 1f;
			world.DestructibleMinRespawnDist = 10f;
			world.Destructibles = new[] { new DestructibleData(prop.transform) };
			// Activated only after the delay, distance and destructible list are set.
			world.gameObject.SetActive(true);
			var collider = prop.GetComponent<BoxCollider2D>();

			player.transform.position = new Vector3(20f, 0f, 0f);
			// The first hit knocks the prop and returns the 0.6 slowdown. A second hit on the
			// already-knocked prop returns 1, meaning no slowdown, and the collider is now off.
			Assert.Equal(0.6f, world.HitDestructible(prop.transform, new Vector2(-1f, 0f)));
			Assert.Equal(1f, world.HitDestructible(prop.transform, new Vector2(-1f, 0f)));
			Assert.False(collider.enabled);

			// The player is far but the delay has not passed.
			Engine.Run(0.5f);
			// 0.5 s is still under the 1 s respawn delay.
			Assert.True(world.Destructibles[0].IsHit);
			// The delay has passed but the player is near.
			player.transform.position = new Vector3(9f, 0f, 0f);
			// By now 1.5 s have passed, but the player at 9 is under the 10-unit minimum, so the
			// prop stays hit and still displaced.
			Engine.Run(1f);
			Assert.True(world.Destructibles[0].IsHit);
			Assert.NotEqual(Vector3.zero, prop.transform.position);

			// A distance of exactly 10 is far enough. One step respawns the prop, puts it back at
			// the origin, re-enables its collider, and lets it slow the player again.
			player.transform.position = new Vector3(10f, 0f, 0f);
			Engine.Step();
			Assert.False(world.Destructibles[0].IsHit);
			Assert.True(collider.enabled);
			Assert.Equal(Vector3.zero, prop.transform.position);
			Assert.Equal(0.6f, world.HitDestructible(prop.transform, new Vector2(-1f, 0f)));
		}
		finally
		{
			Object.DestroyImmediate(world.gameObject);
			Object.DestroyImmediate(prop);
			Object.DestroyImmediate(gmObject);
			Object.DestroyImmediate(player);
		}
	}

	[Theory]
	[InlineData(0.3f, 0f, 0.9f)]
	[InlineData(0.3f, 5f, 0.95f)]
	[InlineData(0.3f, 30f, 1f)]
	[InlineData(0f, 0f, 1f)]
	public void ARepeatCollisionSoonAfterTheLastIsDampedByItsAngleToTheSurface(float timerLeft, float angle, float expected)
	{
		// The damping is private and reached only from a physics collision in a running round
		// (which also needs the audio, effects and input of the whole scene), so it is called
		// through reflection; its timer is as OnObstacleHit leaves it (Reset) or run out.
		var go = new GameObject("Player");
		go.SetActive(false);
		var player = go.AddComponent<Player>();
		try
		{
			// With a running timer, 0° gives the full 0.9. 5° is halfway to the 10° maximum, so
			// the result is 0.9 + 0.1 × 0.5 = 0.95. 30° is past the maximum and gives 1. An
			// expired timer gives 1 whatever the angle.
			player.RepeatCollisionAngleMax = 10f;
			player.RepeatCollisionDampeningMax = 0.9f;
			const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(Player).GetField("repeatCollisionTimer", Private).SetValue(player, Timer.Start(timerLeft));
			float rad = angle * Mathf.Deg2Rad;
			// A speed of 5 aimed angle degrees away from Vector2.right, the second argument passed
			// below.
			var velocity = new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * 5f;

			object damping = typeof(Player).GetMethod("GetRepeatCollisionDampening", Private)
				.Invoke(player, new object[] { velocity, Vector2.right });
			Assert.Equal(expected, (float)damping, 3);
		}
		finally { Object.DestroyImmediate(go); }
	}

	[Fact]
	public void EffectsComeFromTheirPool_AFullPoolDropsTheSpawn_AFinishedEffectIsReused()
	{
		Time.timeScale = 1f;
		var prefab = new GameObject("Dust Effect");
		prefab.SetActive(false);
		var particles = prefab.AddComponent<ParticleSystem>();
		var main = particles.main;
		// A 0.5 s, non-looping system, so one second of run time lets each spawned effect finish.
		main.duration = 0.5f;
		main.loop = false;
		var effect = prefab.AddComponent<ParticleEffect>();
		effect.ParticleSystem = particles;

		var go = new GameObject("Effect Manager");
		// Kept inactive until Effects is set, so the pool is built from that definition when the
		// object activates.
		go.SetActive(false);
		var manager = go.AddComponent<EffectManager>();
		manager.Effects = new[] { new EffectDefinition { Type = EffectType.Tip, PoolSize = 2, EffectPrefab = effect } };
		go.SetActive(true);
		try
		{
			ParticleEffect[] pooled = go.GetComponentsInChildren<ParticleEffect>(true);
			// PoolSize 2 means two instances already exist as children before any spawn.
			Assert.Equal(2, pooled.Length);
			System.Func<int> active = () => go.GetComponentsInChildren<ParticleEffect>(false).Length;

			manager.SpawnEffect(EffectType.Tip, new Vector3(1f, 1f, 0f));
			manager.SpawnEffect(EffectType.Tip, new Vector3(2f, 2f, 0f));
			manager.SpawnEffect(EffectType.Tip, new Vector3(3f, 3f, 0f));
			Assert.Equal(2, active());
			// The third spawn finds no free instance and is dropped: two are still active and no
			// new child appears.
			Assert.Equal(2, go.GetComponentsInChildren<ParticleEffect>(true).Length);

			Engine.Run(1f);
			// Both effects finished within the second and went inactive.
			Assert.Equal(0, active());

			manager.SpawnEffect(EffectType.Tip, new Vector3(5f, 6f, 0f));
			ParticleEffect[] now = go.GetComponentsInChildren<ParticleEffect>(false);
			Assert.Single(now);
			// The reused effect is one of the original two instances, moved to the new spawn
			// position.
			Assert.Contains(now[0], pooled);
			Assert.Equal(new Vector3(5f, 6f, 0f), now[0].transform.position);
			manager.SpawnEffect(EffectType.Tip, new Vector3(7f, 8f, 0f));
			Assert.Equal(2, active());
		}
		finally
		{
			Object.DestroyImmediate(go);
			Object.DestroyImmediate(prefab);
		}
	}

	// A skid mark's section narrows evenly over the last SectionShrinkTime (1 s) of its 3 s life.
	[Fact]
	public void ASkidMarkShrinksEvenlyOverTheEndOfItsLife()
	{
		var go = new GameObject("Skidmarks");
		try
		{
			var marks = go.AddComponent<Skidmarks>();
			Engine.Step();
			// -1 starts a new mark; the second call links to the index the first one returned,
			// forming one section between them.
			int start = marks.AddSkidMark(Vector3.zero, new Vector3(0f, 0f, -1f), 1f, -1);
			marks.AddSkidMark(new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, -1f), 1f, start);
			Engine.Run(2.5f);
			// Half a second left: half of the 0.25 width.
			Vector3[] v = go.GetComponent<MeshFilter>().sharedMesh.vertices;
			// 0.5 s left of the 1 s shrink leaves 0.125. The range allows ±0.01 for frame-step
			// timing.
			Assert.InRange(Vector3.Distance(v[6], v[7]), 0.115f, 0.135f);
		}
		finally { Object.DestroyImmediate(go); }
	}
}
