/*
 * Base for the scenario tests. The constructor fixes the random seed, clears any touch state a
 * previous test left, loads the scene, switches off timed enemy and helper spawning and steps one
 * frame. Dispose posts GameOver and deletes the prefs file. The helpers find scene objects by name
 * and spawn enemies, helpers and bullets from the pools and prefabs the game uses, then call Init
 * or setTarget. All tests share static engine state, so the assembly attribute runs them one at a
 * time.
 */
using System.IO;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in the example's GameScene, one frame in, with its own PlayerPrefs file.</summary>
public abstract class GameTest : System.IDisposable
{
	/// <summary>
	/// Runs once in the test run, before the first test's constructor.
	/// </summary>
	static GameTest()
	{
		Scenes.Register();
	}

	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		EngineHost.PlayerPrefsFile = prefs;
		UnityEngine.Random.seed = 1;
		EngineHost.Touch(Vector3.zero, false);
		Application.LoadLevel("GameScene");
		EnemyFactory.Instance.enabled = false;
		HelperManager.Instance.enabled = false;
		EngineHost.Step();
	}

	/// <summary>Ends the game, as a player leaves a scene only after game over, so no handler of it stays live.</summary>
	public void Dispose()
	{
		NotificationCenter.GetInstance().PostNotification("GameOver");
		File.Delete(prefs);
	}

	protected static GameManager Game { get { return GameManager.Instance; } }

	protected static HeroPlayerController Hero { get { return HeroPlayerController.Instance; } }

	protected static Transform Find(string name) { return GameObject.Find(name).transform; }

	protected static string Text(string label) { return Find(label).GetComponent<UILabel>().text; }

	protected static AudioSource Source(string name) { return Find("SoundManager").FindChild(name).GetComponent<AudioSource>(); }

	/// <summary>
	/// Tests read this x scale as the remaining health fraction; for example, one enemy bullet
	/// leaves the hero at 0.95.
	/// </summary>
	protected static float Bar(Component owner) { return owner.transform.FindChild("Blood").FindChild("blood").localScale.x; }

	protected static T[] All<T>() where T : Component { return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	protected static ParticleSystem Effect(string name) { return All<ParticleSystem>().Single(p => p.gameObject.name == name); }

	/// <summary>Spawns an enemy as EnemyFactory does.</summary>
	protected static EnemyController Enemy(float x, float y)
	{
		EnemyController e = PoolManager.Pools["EnemyPool"].Spawn(EnemyFactory.Instance.Enemy1Object, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<EnemyController>();
		e.Init(Vector3.zero);
		return e;
	}

	/// <summary>Spawns a collectable helper as HelperManager does.</summary>
	protected static HelperController Helper(float x, float y)
	{
		HelperController h = PoolManager.Pools["HeroPool"].Spawn(HelperManager.Instance.Helpers[0], new Vector3(x, y, 0f), Quaternion.identity).GetComponent<HelperController>();
		h.Init();
		return h;
	}

	protected static BulletMove Shoot(Transform prefab, Vector3 from, Vector3 to)
	{
		BulletMove b = PoolManager.Pools["HeroPool"].Spawn(prefab, from, Quaternion.identity).GetComponent<BulletMove>();
		b.setTarget(to);
		return b;
	}

	protected static void PlayUntil(System.Func<bool> done)
	{
		// The 500-frame cap ends the loop when the condition never comes true, so the following
		// assertion fails instead of the test hanging.
		for (int i = 0; i < 500 && !done(); i++)
			EngineHost.Step();
	}
}

public class Probe : Singleton<Probe>
{
	public void Parent(string name) { SetParent(name); }
}
