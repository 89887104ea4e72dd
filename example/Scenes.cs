using PathologicalGames;
using UnityEngine;

/// <summary>
/// The engine's scene files are not part of the project: this builds MainScene and GameScene in code, with
/// the names, tags, components and inspector values that the scripts look up. Prefabs stay inactive until
/// a pool spawns them.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Levels are indexed in the order they are added, so MainScene is 0 and GameScene is 1;
		// the host's back-to-menu check compares loadedLevel with 0.
		EngineHost.AddLevel("MainScene", MainScene);
		EngineHost.AddLevel("GameScene", GameScene);
	}

	static void MainScene()
	{
		NewCamera("Main Camera");
		// gameSceneName has to equal the name given in Register: LoadLevel finds the level with
		// FindIndex, and an unknown name gives -1, which fails on levels[-1].
		NGUI_MainSceneButton play = Obj("Play", null, 0f, 0f).AddComponent<NGUI_MainSceneButton>();
		play.isPlayButton = true;
		play.gameSceneName = "GameScene";
		Obj("Exit", null, 0f, -1f).AddComponent<NGUI_MainSceneButton>().isExitButton = true;
	}

	static void GameScene()
	{
		GameObject hero = Obj("Hero", null, 0f, 0f);
		hero.tag = "Player";
		// A trigger fires when two centres come closer than the sum of their radii: the hero's 0.3
		// meets a 0.3 enemy or helper under 0.6 units, and a 0.1 bullet under 0.4.
		hero.AddComponent<Collider2D>().radius = 0.3f;
		Transform heroBullet = Bullet("HeroBullet", true, 10f), enemyBullet = Bullet("EnemyBullet", false, 6f);
		HeroPlayerController player = hero.AddComponent<HeroPlayerController>();
		player.Speed = 3f;
		player.weaponItem = Weapon(hero.transform, "WeaponPoint", "WeaponTarget", 6f);
		player.ray_Distance = 4f;
		player.FireCoolDown = 0.3f;
		player.LockedEnemyTime = 10f;
		player.Bullet = heroBullet;
		player.HealthMax = 200f;
		Blood(hero.transform);
		Obj("Liner", hero.transform, 0f, 0f).AddComponent<LineRenderer>();
		Obj("POS", hero.transform, 0f, 0f);
		// The hero gets its own HelperController with a BackPos 0.6 behind it; isHelper is not set
		// here, unlike in Helper.
		HelperController link = hero.AddComponent<HelperController>();
		link.BackPos = Obj("BackPos", hero.transform, -0.6f, 0f).transform;

		CameraFollow follow = NewCamera("Main Camera").gameObject.AddComponent<CameraFollow>();
		follow.target = hero.transform;
		follow.MinXY = new Vector2(-3f, -2.4f);
		follow.MaxXY = new Vector2(3f, 2.4f);
		follow.smoothSpeed = 3f;

		// A pool enters PoolManager.Pools under poolName in its Awake, which runs only after this
		// builder returns, so these names are the keys; every effect's RecycleParticle names
		// HeroPool.
		Obj("HeroPool", null, 0f, 0f).AddComponent<SpawnPool>().poolName = "HeroPool";
		Obj("EnemyPool", null, 0f, 0f).AddComponent<SpawnPool>().poolName = "EnemyPool";
		Transform death = Effect("DeathEffect", 1f), explosion = Effect("Explosion", 1f);

		GameObject managerObject = Obj("GameManager", null, 0f, 0f);
		GameManager manager = managerObject.AddComponent<GameManager>();
		manager.bloodEffect = Effect("BloodEffect", 0.5f);
		manager.ScoreLabel = Label("ScoreLabel");
		manager.gameOverScore = Label("GameOverScore");
		manager.gameOverBestScore = Label("BestScore");
		// Each tween does nothing until Play: the panel stays at y 10 and GameUI at full scale,
		// and Retry and Exit keep scale one, not zero, until their tweens start from `from`.
		manager.GameOverMove = Tween<TweenPosition>(Obj("GameOverPanel", null, 0f, 10f), new Vector3(0f, 10f, 0f), Vector3.zero);
		manager.gameSceneDis = Tween<TweenScale>(Obj("GameUI", null, 0f, 0f), Vector3.one, Vector3.zero);
		manager.resetButtonScale = Tween<TweenScale>(Button("Retry", true), Vector3.zero, Vector3.one);
		manager.exitButtonScale = Tween<TweenScale>(Button("Exit", false), Vector3.zero, Vector3.one);
		managerObject.AddComponent<ObserverTest2>();
		Obj("GoogleADMob", null, 0f, 0f).AddComponent<GoogleMobileADScript>();

		Obj("HelperTimer", null, 0f, 0f).AddComponent<UIProgressBar>();
		HelperManager helpers = Obj("HelperManager", null, 0f, 0f).AddComponent<HelperManager>();
		helpers.CreateHelpTime = 5;
		helpers.timeLaber = Label("HelperTimeLabel");
		helpers.Helpers = new Transform[] { Helper("Soldier", 100f, 0.5f, heroBullet, death), Helper("Medic", 120f, 0.8f, heroBullet, death) };

		EnemyFactory factory = Obj("EnemyFactory", null, 0f, 0f).AddComponent<EnemyFactory>();
		// The spawn points sit at the corners (±7, ±5). A 2.4 orthographic size on a 960 by 640
		// screen shows 3.6 by 2.4 units on each side of the camera. With the camera held within
		// ±3, ±2.4, the view reaches at most x 6.6 and y 4.8, short of these points.
		factory.SpawnPoints = new Transform[] { Obj("Spawn", null, -7f, 5f).transform, Obj("Spawn", null, 7f, 5f).transform, Obj("Spawn", null, -7f, -5f).transform, Obj("Spawn", null, 7f, -5f).transform };
		factory.spawnTime = 1.5f;
		factory.Enemy1Object = Enemy();
		factory.EnemyBullet_Single = enemyBullet;

		GameObject soundObject = Obj("SoundManager", null, 0f, 0f);
		foreach (string source in new[] { "HeroSound", "OtherSound", "DamageSound" })
			Obj(source, soundObject.transform, 0f, 0f).AddComponent<AudioSource>();
		SoundManager sound = soundObject.AddComponent<SoundManager>();
		sound.PistolGun = Clip("pistol");
		sound.AKGun = Clip("ak");
		sound.ShotGun = Clip("shotgun");
		sound.SniperGun = Clip("sniper");
		sound.ZombieDeadSounds = new[] { Clip("zombie dies"), Clip("zombie groans") };
		sound.MemeberDeadSounds = new[] { Clip("man dies"), Clip("man falls") };
		sound.ToolCreateSound = Clip("tool");
		sound.PoliceGunSound = Clip("police gun");

		GameObject boss = Obj("Boss", null, -6f, 4f);
		Obj("BossWeapon", boss.transform, 0.5f, 0f);
		BossController bossController = boss.AddComponent<BossController>();
		bossController.speed = 0.2f;
		// A radius of 0 adds no Collider2D, so Physics2D.Raycast and the trigger checks never meet
		// the bomb template.
		Transform bomb = Prefab("Bomb", "Untagged", 0f);
		Obj("display", bomb, 0f, 0f);
		Parabola arc = bomb.gameObject.AddComponent<Parabola>();
		arc.Speed = 3f;
		arc.G = -2f;
		arc.exploderEffect = new Transform[] { explosion };
		bossController.BombBullet = bomb;

		Camera ui = NewCamera("UICamera");
		// NewCamera tags every camera MainCamera; retagging this one leaves Main Camera as the
		// only candidate for Camera.main, which Touch uses for its screen mapping.
		ui.gameObject.tag = "Untagged";
		UIViewport viewport = ui.gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Obj("ViewTopLeft", null, -2f, 1f).transform;
		viewport.bottomRight = Obj("ViewBottomRight", null, 2f, -1f).transform;
	}

	static GameObject Obj(string name, Transform parent, float x, float y)
	{
		GameObject g = new GameObject(name);
		// The parent is set before localPosition, so x and y are offsets from the parent, or world
		// coordinates when parent is null.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0f);
		return g;
	}

	static Camera NewCamera(string name)
	{
		GameObject g = Obj(name, null, 0f, 0f);
		g.tag = "MainCamera";
		// The camera sits 10 units behind the z 0 plane, so WorldToScreenPoint of a point on that
		// plane gives depth 10.
		g.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera camera = g.AddComponent<Camera>();
		camera.orthographicSize = 2.4f;
		return camera;
	}

	/// <summary>An inactive object, with a collider when radius is above 0.</summary>
	static Transform Prefab(string name, string tag, float radius)
	{
		GameObject g = Obj(name, null, 0f, 0f);
		g.tag = tag;
		// The object is deactivated before any script is added: LoadLevel's Awaken pass skips
		// inactive objects, and so do the frame step and Colliders, so a template never runs or
		// collides.
		g.SetActive(false);
		if (radius > 0f)
			g.AddComponent<Collider2D>().radius = radius;
		return g.transform;
	}

	static Transform Weapon(Transform owner, string point, string target, float reach)
	{
		// The offsets chain: with an unrotated, unscaled owner, the point lies 0.6 ahead and the
		// target 0.2 + reach ahead, which is 6.2 for reach 6 and 5.2 for an enemy's 5.
		Transform weapon = Obj("Weapon", owner, 0.2f, 0f).transform;
		Obj(point, weapon, 0.4f, 0f);
		Obj(target, weapon, reach, 0f);
		return weapon;
	}

	static Transform Blood(Transform owner)
	{
		// Two levels: a Blood holder 0.5 above the owner, with an inner blood object that is the
		// one returned.
		return Obj("blood", Obj("Blood", owner, 0f, 0.5f).transform, 0f, 0f).transform;
	}

	static Transform Bullet(string name, bool hero, float speed)
	{
		Transform bullet = Prefab(name, "Untagged", 0.1f);
		BulletMove move = bullet.gameObject.AddComponent<BulletMove>();
		move.isHeroBullet = hero;
		move.MoveSpeed = speed;
		return bullet;
	}

	static Transform Effect(string name, float lifeTime)
	{
		Transform effect = Prefab(name, "Untagged", 0f);
		effect.gameObject.AddComponent<ParticleSystem>();
		RecycleParticle recycle = effect.gameObject.AddComponent<RecycleParticle>();
		// Every effect, blood included, names HeroPool as its pool.
		recycle.PoolName = "HeroPool";
		recycle.lifeTime = lifeTime;
		return effect;
	}

	static Transform Enemy()
	{
		Transform enemy = Prefab("Enemy", "Enemy", 0.3f);
		EnemyController controller = enemy.gameObject.AddComponent<EnemyController>();
		Weapon(enemy, "weaponPoint", "weaponTarget", 5f);
		controller.BloodSprite = Blood(enemy);
		controller.HealthMax = 40f;
		controller.MoveSpeed = 0.6f;
		controller.AttackRange = 2f;
		controller.FireCoolDown = 2f;
		return enemy;
	}

	static Transform Helper(string name, float health, float coolDown, Transform bullet, Transform death)
	{
		// Helpers are tagged Helper and get the hero's 0.3 radius and 0.6 BackPos offset, plus a
		// Sign 0.6 above. Health and cooldown come from the caller: 100 and 0.5 for Soldier, 120
		// and 0.8 for Medic.
		Transform helper = Prefab(name, "Helper", 0.3f);
		HelperController link = helper.gameObject.AddComponent<HelperController>();
		link.isHelper = true;
		link.BackPos = Obj("BackPos", helper, -0.6f, 0f).transform;
		link.sign = Obj("Sign", helper, 0f, 0.6f);
		link.sign.AddComponent<SignController>();
		HelperAttack attack = helper.gameObject.AddComponent<HelperAttack>();
		attack.weaponItem = Weapon(helper, "WeaponPoint", "WeaponTarget", 6f);
		Blood(helper);
		attack.ray_Distance = 4f;
		attack.FireCoolDown = coolDown;
		attack.LockedEnemyTime = 10f;
		attack.Bullet = bullet;
		attack.HealthMax = health;
		attack.deadEffect = death;
		return helper;
	}

	static UILabel Label(string name)
	{
		return Obj(name, null, 0f, 0f).AddComponent<UILabel>();
	}

	static GameObject Button(string name, bool retry)
	{
		GameObject g = Obj(name, null, 0f, 0f);
		NGUI_SceneButton button = g.AddComponent<NGUI_SceneButton>();
		button.isRetryButton = retry;
		button.isExitButton = !retry;
		return g;
	}

	static T Tween<T>(GameObject g, Vector3 from, Vector3 to) where T : UITweener
	{
		T tween = g.AddComponent<T>();
		tween.from = from;
		tween.to = to;
		// At the 0.02 s step, a 0.5 s tween reaches `to` after 25 frames; the clamped Lerp holds
		// it exactly there.
		tween.duration = 0.5f;
		return tween;
	}

	static AudioClip Clip(string name)
	{
		// Clips carry only a name, which SoundManager receives as given.
		return new AudioClip { name = name };
	}

	/// <summary>Plays frames for the given seconds of game time.</summary>
	public static void Play(float seconds)
	{
		// Frames are counted by summing the float step, so 1.5 seconds gives 75 frames, or 76 if
		// rounding leaves t just under 1.5.
		for (float t = 0f; t < seconds; t += EngineHost.step)
			EngineHost.Step();
	}

	/// <summary>Touches (or releases) the screen over a world point, as seen by the main camera.</summary>
	public static void Touch(Vector3 world, bool held)
	{
		// For example, with the camera at (0, 0, -10), size 2.4 and a 960 by 640 screen, world
		// (1.8, 1.2) maps to screen (720, 480) at depth 10.
		EngineHost.Touch(Camera.main.WorldToScreenPoint(world), held);
	}
}
