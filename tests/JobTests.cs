using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, and one for each fault mended in the scripts.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void MenuPlayLoadsGameAndExitQuits()
	{
		Application.LoadLevel("MainScene");
		GameObject.Find("Play").GetComponent<NGUI_MainSceneButton>().Clicked();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Hero"));
		Application.LoadLevel("MainScene");
		GameObject.Find("Exit").GetComponent<NGUI_MainSceneButton>().Clicked();
		Assert.True(EngineHost.quitRequested);
		// The flag is static and would stay set for later tests.
		EngineHost.quitRequested = false;
	}

	[Fact]
	public void RetryReloadsAndExitGoesToMenu()
	{
		Transform hero = Find("Hero");
		GameManager game = Game;
		game.addScore(5);
		Find("Retry").GetComponent<NGUI_SceneButton>().Clicked();
		Assert.Equal(1, Application.loadedLevel);
		// The reload destroyed the old hero, so it reads as null, and Game now returns a new
		// GameManager.
		Assert.True(hero == null);
		Assert.NotSame(game, Game);
		// This post must reach none of the old game's handlers: it stays not over, and its score
		// of 5 never becomes the best.
		NotificationCenter.GetInstance().PostNotification("GameOver");
		Assert.False(game.isGameOver);
		Assert.Equal(0, PlayerPrefs.GetInt("best", 0));
		Find("Exit").GetComponent<NGUI_SceneButton>().Clicked();
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Play"));
	}

	[Fact]
	public void DragShowsLineMovesAndTurnsHero()
	{
		Transform hero = Hero.transform, pos = hero.FindChild("POS");
		LineRenderer line = hero.FindChild("Liner").GetComponent<LineRenderer>();
		Vector3 start = hero.position;
		Scenes.Touch(new Vector3(2f, 0f, 0f), true);
		Scenes.Play(0.5f);
		Assert.True(line.enabled && pos.gameObject.activeSelf);
		// Expects 24 steps of 0.02 s at Hero.Speed within half a second, to two decimals.
		Assert.Equal(24 * 0.02f * Hero.Speed, Vector3.Distance(start, hero.position), 2);
		// A quaternion's y is 0 facing right, and sin(90°) = 1 after the 180° turn about y that a
		// leftward drag gives.
		Assert.Equal(0f, hero.rotation.y);
		Scenes.Touch(new Vector3(-2f, 0f, 0f), true);
		EngineHost.Step();
		Assert.Equal(1f, hero.rotation.y, 3);
		Scenes.Touch(Vector3.zero, false);
		EngineHost.Step();
		Assert.False(line.enabled || pos.gameObject.activeSelf);
	}

	[Fact]
	public void HeroLocksAimsAndFires()
	{
		EnemyController enemy = Enemy(2.5f, 1f);
		PlayUntil(() => Hero.GetLockedEnemy() != null);
		Assert.Same(enemy.transform, Hero.GetLockedEnemy());
		// The enemy is up and to the right of the hero, so the weapon's rotated x axis must point
		// upward.
		Assert.True((Hero.weaponItem.rotation * new Vector3(1f, 0f, 0f)).y > 0.3f);
		PlayUntil(() => All<BulletMove>().Length > 0);
		Assert.True(All<BulletMove>().Single().isHeroBullet);
		Assert.Same(SoundManager.Instance.PistolGun, Source("HeroSound").clip);
		// At x = 9 the enemy is out of range, and one 0.04 s play must drop the lock.
		enemy.transform.position = new Vector3(9f, 0f, 0f);
		Scenes.Play(0.04f);
		Assert.Null(Hero.GetLockedEnemy());
	}

	[Fact]
	public void BulletsHitAndRecycle()
	{
		EnemyController enemy = Enemy(0f, 3f);
		BulletMove bullet = Shoot(Hero.Bullet, new Vector3(0f, 1f, 0f), new Vector3(0f, 6f, 0f));
		Scenes.Play(0.3f);
		// A hit of 10 gives 0.75 in EnemyDamageDeathAndScaling, so the bar holds 40, and 15/40
		// means one hero bullet took 25.
		Assert.Equal(15f / 40f, enemy.BloodSprite.localScale.x, 3);
		Assert.False(bullet.gameObject.activeSelf);
		Game.Stronger = 3;
		// The despawned bullet returns from the pool as the same instance.
		Assert.Same(bullet, Shoot(Hero.Bullet, new Vector3(5f, -3f, 0f), new Vector3(5f, -5f, 0f)));
		Scenes.Play(0.3f);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.True(Vector3.Distance(bullet.transform.position, new Vector3(5f, -5f, 0f)) < 0.5f);
		Assert.Equal(10.5f, bullet.MoveSpeed, 3);
		Shoot(EnemyFactory.Instance.EnemyBullet_Single, new Vector3(0f, -1f, 0f), new Vector3(0f, 3f, 0f));
		Scenes.Play(0.3f);
		// The hero's health is 200, as RuleTests shows, so 0.95 means one enemy bullet took 10.
		Assert.Equal(0.95f, Bar(Hero), 3);
	}

	[Fact]
	public void EnemiesComeInWaves()
	{
		EnemyFactory factory = EnemyFactory.Instance;
		factory.enabled = true;
		PlayUntil(() => All<EnemyController>().Length > 0);
		Vector3 at = All<EnemyController>().Single().transform.position;
		// Only x and y are compared, so a spawn point's z does not matter.
		Assert.Contains(factory.SpawnPoints, p => p.position.x == at.x && p.position.y == at.y);
		factory.SpawnEnemy();
		factory.SpawnEnemy();
		Assert.Equal(1.45f, factory.spawnTime, 3);
		Game.Stronger = 2;
		factory.SpawnEnemy();
		Assert.Equal(5, All<EnemyController>().Length);
		// With the game over, three more seconds add no enemy.
		Game.isGameOver = true;
		Scenes.Play(3f);
		Assert.Equal(5, All<EnemyController>().Length);
	}

	[Fact]
	public void EnemyChasesAimsAndFires()
	{
		Hero.enabled = false;
		EnemyController enemy = Enemy(6f, 0f);
		Scenes.Play(0.5f);
		// In 0.5 s the enemy walks left from x = 6 toward the hero but not past 2.5.
		Assert.InRange(enemy.transform.position.x, 2.5f, 5.9f);
		Assert.Equal(1f, enemy.transform.rotation.y, 3);
		enemy.transform.position = new Vector3(1.5f, 0f, 0f);
		Scenes.Play(2f);
		Assert.Same(SoundManager.Instance.PoliceGunSound, Source("OtherSound").clip);
		// From x = 1.5 the hero at the origin is straight left, so the weapon's x axis points
		// along -x.
		Assert.True((enemy.transform.FindChild("Weapon").rotation * new Vector3(1f, 0f, 0f)).x < -0.99f);
		Game.isGameOver = true;
		Vector3 stop = enemy.transform.position = new Vector3(5f, 0f, 0f);
		Scenes.Play(1f);
		Assert.Equal(stop.x, enemy.transform.position.x);
	}

	[Fact]
	public void EnemyDamageDeathAndScaling()
	{
		EnemyController enemy = Enemy(2.5f, 1f);
		PlayUntil(() => Hero.GetLockedEnemy() != null);
		enemy.Hitted(10f);
		Assert.Equal(0.75f, enemy.BloodSprite.localScale.x, 3);
		enemy.Hitted(40f);
		Assert.Null(Hero.GetLockedEnemy());
		// The kill despawns the enemy rather than destroying it, so the pool can hand it back
		// below.
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Contains(Source("DamageSound").clip, SoundManager.Instance.ZombieDeadSounds);
		Assert.InRange(int.Parse(Text("ScoreLabel")), 1, 5);
		Assert.True(Effect("BloodEffect").isPlaying);
		Assert.Equal(enemy.transform.position.x, Effect("BloodEffect").transform.position.x);
		Game.Stronger = 3;
		// At Stronger 3 the pool returns the same enemy, rescaled to speed 0.6 plus 0.45.
		Assert.Same(enemy, Enemy(4f, 0f));
		Assert.Equal(0.6f + 0.45f, enemy.MoveSpeed, 3);
		// Health at Stronger 3 is 80, as FirstLifeKeepsTheScaledHealth shows, so 79 leaves 1.
		enemy.Hitted(79f);
		Assert.True(enemy.gameObject.activeSelf);
	}

	[Fact]
	public void ScoreRaisesDifficulty()
	{
		Game.addScore(51);
		Assert.Equal("51", Text("ScoreLabel"));
		// 51 is past the first threshold of 50, so Stronger goes to 2; exactly 50 would leave it
		// at 1.
		Assert.Equal(2, Game.Stronger);
	}

	[Fact]
	public void HeroDeathEndsTheGame()
	{
		Game.addScore(7);
		// The console writer is restored in finally, so a failure cannot leave it redirected for
		// later tests.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			// 300 exceeds the hero's 200 health.
			Hero.Hitted(300f);
			Scenes.Play(1.1f);
			// A second GameOver must not repeat the logged line, which the log must hold exactly
			// once.
			NotificationCenter.GetInstance().PostNotification("GameOver");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.False(Hero.gameObject.activeSelf);
		Assert.Contains(Source("DamageSound").clip, SoundManager.Instance.MemeberDeadSounds);
		Assert.True(Game.isGameOver);
		Assert.Equal("7", Text("GameOverScore"));
		Assert.Equal("7", Text("BestScore"));
		Assert.Contains("best=7", File.ReadAllText(prefs));
		Assert.Equal(Vector3.zero, Find("GameOverPanel").localPosition);
		Assert.Equal(Vector3.one, Find("Retry").localScale);
		GoogleMobileADScript ad = Find("GoogleADMob").GetComponent<GoogleMobileADScript>();
		// Exactly one ad must show: either an interstitial counted once or the banner, never both
		// and never neither.
		Assert.True(ad.interstitials == 1 ^ ad.GetBanner().shown);
		Assert.Single(log.ToString().Split('\n'), l => l.Trim() == "_2222");
	}

	[Fact]
	public void NamedEventsAddPostRemove()
	{
		object sender = null;
		EventArgs args = null;
		EventHandler handler = (s, e) => { sender = s; args = e; };
		EventArgs given = new EventArgs();
		NotificationCenter center = NotificationCenter.GetInstance();
		Game.AddEventHandler("ScoreAdd", handler);
		center.PostNotification("ScoreAdd", this, given);
		Assert.Same(this, sender);
		Assert.Same(given, args);
		// A post with no sender or args delivers null and EventArgs.Empty.
		center.PostNotification("ScoreAdd");
		Assert.Null(sender);
		Assert.Same(EventArgs.Empty, args);
		center.PostNotification("ScoreAdd", this);
		Assert.Same(this, sender);
		Game.RemoveEventHandler("ScoreAdd", handler);
		sender = null;
		center.PostNotification("ScoreAdd", this);
		Assert.Null(sender);
	}

	[Fact]
	public void HelperTimerCountsDownAndSpawns()
	{
		HelperManager.Instance.enabled = true;
		Scenes.Play(2.05f);
		// After 2.05 s of a 5 s countdown the label shows 3 and the bar exactly 2/5, so both
		// advance in whole seconds.
		Assert.Equal("3 sec", Text("HelperTimeLabel"));
		Assert.Equal(2f / 5f, Find("HelperTimer").GetComponent<UIProgressBar>().value, 4);
		Scenes.Play(3f);
		Assert.Same(SoundManager.Instance.ToolCreateSound, Source("OtherSound").clip);
		HelperController helper = All<HelperController>().Single(h => h.isHelper);
		// A newly spawned helper is collectable: not yet active, with its sign shown.
		Assert.False(helper.isActived);
		Assert.True(helper.sign.activeSelf);
		Assert.InRange(helper.transform.position.x, -6.8f, 6.8f);
		Assert.InRange(helper.transform.position.y, -4.8f, 4.8f);
	}

	[Fact]
	public void TouchedHelpersJoinAndFollowTheChain()
	{
		HelperController first = Helper(0.4f, 0f);
		// A helper placed 0.4 from the hero is touched and joins within 0.06 s.
		Scenes.Play(0.06f);
		Assert.True(first.isActived);
		Assert.False(first.sign.activeSelf);
		HelperController second = Helper(0.4f, 0f);
		Scenes.Play(0.06f);
		// mHelpers lists the chain from the hero outward, in joining order.
		Assert.Equal(new[] { Hero.gameObject, first.gameObject, second.gameObject }, Hero.mHelpers);
		Scenes.Play(3f);
		// Each helper follows the BackPos of the one ahead and ends within 0.3 of it.
		Assert.True(Vector2.Distance(first.transform.position, Find("Hero").FindChild("BackPos").position) < 0.3f);
		Assert.True(Vector2.Distance(second.transform.position, first.BackPos.position) < 0.3f);
	}

	[Fact]
	public void HelperFightsAndDies()
	{
		HelperController first = Helper(0.4f, 0f), second = Helper(-0.4f, 0f);
		Scenes.Play(0.06f);
		Hero.enabled = false;
		EnemyController enemy = Enemy(2f, 1.5f);
		enemy.enabled = false;
		HelperAttack attack = first.GetComponent<HelperAttack>();
		PlayUntil(() => attack.GetLockedEnemy() != null);
		Assert.Same(enemy.transform, attack.GetLockedEnemy());
		PlayUntil(() => All<BulletMove>().Length > 0);
		Assert.True(All<BulletMove>()[0].isHeroBullet);
		// Helper health is 100, so 30 leaves 0.7 and the next 100 kills it.
		attack.Hitted(30f);
		Assert.Equal(0.7f, Bar(attack), 3);
		attack.Hitted(100f);
		Assert.Equal(new[] { Hero.gameObject, second.gameObject }, Hero.mHelpers);
		Assert.True(Effect("DeathEffect").isPlaying);
		Scenes.Play(2f);
		// The dead helper is destroyed by now, and a destroyed object compares equal to null.
		Assert.True(first == null);
		Assert.True(Vector2.Distance(second.transform.position, Find("Hero").FindChild("BackPos").position) < 0.3f);
	}

	[Fact]
	public void ClickLobsABombThatExplodes()
	{
		Transform boss = Find("Boss");
		float bossX = boss.position.x;
		Scenes.Touch(new Vector3(2f, 0f, 0f), true);
		EngineHost.Step();
		Scenes.Touch(Vector3.zero, false);
		Parabola bomb = All<Parabola>().Single();
		Assert.True(bomb.isMove);
		Assert.Equal(2f, bomb.Target.x, 1);
		PlayUntil(() => !bomb.gameObject.activeSelf);
		Assert.True(Effect("Explosion").isPlaying);
		Assert.Equal(2f, Effect("Explosion").transform.position.x, 1);
		Assert.Equal(-0.2f, Effect("Explosion").transform.position.y, 1);
		Scenes.Touch(new Vector3(0f, Find("BossWeapon").position.y, 0f), true);
		Scenes.Play(0.1f);
		// A second throw reuses the same bomb from the pool.
		Assert.True(bomb.gameObject.activeSelf);
		Assert.True(boss.position.x > bossX);
		bomb.SetXEuler(30f, 1f);
		// Only y is compared; the child's local rotation must be Euler(30, 180, 0).
		Assert.Equal(Quaternion.Euler(new Vector3(30f, 180f, 0f)).y, bomb.transform.GetChild(0).localRotation.y, 4);
	}

	[Fact]
	public void CameraEasesTowardHero()
	{
		Transform camera = Camera.main.transform;
		Hero.transform.position = new Vector3(1f, 1f, 0f);
		Scenes.Play(0.5f);
		// The camera eases: half a second covers only part of the way to x = 1.
		Assert.InRange(camera.position.x, 0.5f, 0.9f);
		Scenes.Play(3f);
		Assert.Equal(1f, camera.position.x, 1);
		Assert.Equal(1f, camera.position.y, 1);
	}

	[Fact]
	public void OffScreenSignIsHeldAtTheEdge()
	{
		Transform sign = Helper(6f, 0f).sign.transform;
		Scenes.Play(0.04f);
		Assert.Equal(3.85f, sign.position.x, 3);
		Camera.main.GetComponent<CameraFollow>().enabled = false;
		// With following off the camera stays at x = 4, where x = 6 is on screen, so the sign sits
		// at the helper's own x.
		Camera.main.transform.position = new Vector3(4f, 0f, -10f);
		EngineHost.Step();
		Assert.Equal(6f, sign.position.x, 3);
	}

	[Fact]
	public void EffectGoesBackToItsPool()
	{
		Game.ShowBloodEffect(new Vector3(1f, 1f, 0f));
		ParticleSystem effect = Effect("BloodEffect");
		Scenes.Play(0.4f);
		Assert.True(effect.gameObject.activeSelf);
		Scenes.Play(0.2f);
		// The effect lasts between 0.4 and 0.6 s and then returns to its pool; the next show
		// reuses it.
		Assert.False(effect.gameObject.activeSelf);
		Game.ShowBloodEffect(Vector3.zero);
		Assert.Same(effect, Effect("BloodEffect"));
		Scenes.Play(0.4f);
		Assert.True(effect.gameObject.activeSelf);
	}

	[Fact]
	public void EachCategoryPlaysItsClip()
	{
		SoundManager sound = SoundManager.Instance;
		AudioClip[] guns = { sound.PistolGun, sound.ShotGun, sound.SniperGun, sound.AKGun };
		for (int i = 0; i < guns.Length; i++)
		{
			sound.PlayHeroGunSound((SoundManager.GunSoundType)i);
			Assert.Same(guns[i], Source("HeroSound").clip);
		}
		Assert.True(Source("HeroSound").isPlaying);
		// With the seed fixed at 1, twenty random zombie death sounds must include exactly two
		// distinct clips.
		Assert.Equal(2, Enumerable.Range(0, 20).Select(i => { sound.PlayZDeadSound(); return Source("DamageSound").clip; }).Distinct().Count());
		sound.PlayMDeadSound();
		Assert.Contains(Source("DamageSound").clip, sound.MemeberDeadSounds);
		sound.PlayToolCreateSound();
		Assert.Same(sound.ToolCreateSound, Source("OtherSound").clip);
	}

	[Fact]
	public void ViewportFollowsItsMarkers()
	{
		Camera ui = Find("UICamera").GetComponent<Camera>();
		Assert.Equal(0.2222f, ui.rect.x, 3);
		Assert.Equal(0.2917f, ui.rect.y, 3);
		Assert.Equal(0.4167f, ui.orthographicSize, 3);
		// Markers at x ±3.6 and y ±2.4 must widen the UI camera to full width with size 1.
		Find("ViewTopLeft").position = new Vector3(-3.6f, 2.4f, 0f);
		Find("ViewBottomRight").position = new Vector3(3.6f, -2.4f, 0f);
		EngineHost.Step();
		Assert.Equal(1f, ui.rect.width, 3);
		Assert.Equal(1f, ui.orthographicSize, 3);
	}

	[Fact]
	public void SingletonFindsOrMakesItsObject()
	{
		Assert.Same(Find("GameManager").GetComponent<GameManager>(), Game);
		GameObject named = new GameObject("Probe");
		// Instance adopts an existing object named Probe rather than making one.
		Assert.Same(named, Probe.Instance.gameObject);
		UnityEngine.Object.Destroy(named);
		EngineHost.Step();
		// Once that object is destroyed, Instance makes a new one with the same name.
		Probe probe = Probe.Instance;
		Assert.NotSame(named, probe.gameObject);
		Assert.Equal("Probe", probe.gameObject.name);
		probe.Parent("Hero");
		Assert.Same(Find("Hero"), probe.transform.parent);
		probe.Parent("UIRoot");
		Assert.Equal("UIRoot", probe.transform.parent.gameObject.name);
	}

	[Fact]
	public void BannerIsHiddenInPlay()
	{
		GoogleMobileADScript.Banner banner = Find("GoogleADMob").GetComponent<GoogleMobileADScript>().GetBanner();
		Scenes.Play(0.1f);
		Assert.True(banner.shown);
		Scenes.Play(0.2f);
		Assert.False(banner.shown);
	}

	[Fact]
	public void SecondHandlerUnderOneNameThroughGameManager()
	{
		int calls = 0;
		Game.AddEventHandler("ScoreAdd", (s, e) => calls++);
		Game.AddEventHandler("ScoreAdd", (s, e) => calls += 10);
		NotificationCenter.GetInstance().PostNotification("ScoreAdd");
		// Both handlers run once each: 1 + 10 = 11.
		Assert.Equal(11, calls);
	}

	[Fact]
	public void FirstLifeKeepsTheScaledHealth()
	{
		Game.Stronger = 3;
		EnemyController enemy = Enemy(6f, 0f);
		Scenes.Play(0.04f);
		Assert.Equal(0.6f + 0.45f, enemy.MoveSpeed, 3);
		enemy.Hitted(50f);
		// Health at Stronger 3 is 80 on the first spawn too, so a 50 hit leaves 30/80 = 0.375.
		Assert.Equal(30f / 80f, enemy.BloodSprite.localScale.x, 3);
	}

	[Fact]
	public void ReusedBombStartsFromTheBossWeapon()
	{
		Scenes.Touch(new Vector3(2f, 0f, 0f), true);
		EngineHost.Step();
		Scenes.Touch(Vector3.zero, false);
		Parabola bomb = All<Parabola>().Single();
		PlayUntil(() => !bomb.gameObject.activeSelf);
		// Moving the boss checks that a reused bomb starts from the weapon's new spot, not where
		// it last exploded.
		Find("Boss").position = new Vector3(0f, 4f, 0f);
		Scenes.Touch(new Vector3(2f, 0f, 0f), true);
		Scenes.Play(0.04f);
		Assert.Same(bomb, All<Parabola>().Single());
		Assert.True(Vector2.Distance(bomb.transform.position, Find("BossWeapon").position) < 0.3f);
	}
}
