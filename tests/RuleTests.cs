/*
 * Edge-case tests for the rules the scenario tests rely on. They cover score thresholds, health
 * that lands exactly on zero, chain removal, the spawn interval floor, undeclared notification
 * names, and the bounds that hold the camera and off-screen signs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void EachScoreThresholdRaisesStrongerOnceAndALargeAddPassesSeveral()
	{
		// Running scores 50, 51, 100, 101 and 301 give 1, 2, 2, 3, 5: passing 50 and then 100 each
		// add one, and the 200 add moves Stronger up two.
		int[] adds = { 50, 1, 49, 1, 200 }, levels = { 1, 2, 2, 3, 5 };
		for (int i = 0; i < adds.Length; i++)
		{
			Game.addScore(adds[i]);
			Assert.Equal(levels[i], Game.Stronger);
		}
	}

	[Fact]
	public void AHitThatLeavesExactlyZeroDoesNotKill()
	{
		EnemyController enemy = Enemy(3f, 3f);
		HelperAttack helper = Helper(0.4f, 0f).GetComponent<HelperAttack>();
		Scenes.Play(0.06f);
		// Hits equal to full health (40, 100 and 200) leave exactly zero and keep all three alive;
		// half a point more kills.
		enemy.Hitted(40f);
		helper.Hitted(100f);
		Hero.Hitted(200f);
		Assert.True(enemy.gameObject.activeSelf && Hero.gameObject.activeSelf);
		Assert.Contains(helper.gameObject, Hero.mHelpers);
		enemy.Hitted(0.5f);
		Hero.Hitted(0.5f);
		Assert.False(enemy.gameObject.activeSelf || Hero.gameObject.activeSelf);
	}

	[Fact]
	public void ATailHelperIsJustRemoved()
	{
		HelperController first = Helper(0.4f, 0f), second = Helper(-0.4f, 0f);
		Scenes.Play(0.06f);
		Hero.KillHelper(second.gameObject);
		Assert.Equal(new[] { Hero.gameObject, first.gameObject }, Hero.mHelpers);
	}

	[Fact]
	public void SpawnIntervalNeverGoesBelowTheFloor()
	{
		EnemyFactory factory = EnemyFactory.Instance;
		factory.spawnTime = 0.32f;
		for (int i = 0; i < 6; i++)
			factory.SpawnEnemy();
		// Starting from 0.32, six spawns stop at the 0.3 floor.
		Assert.Equal(0.3f, factory.spawnTime);
	}

	[Fact]
	public void PostingWithoutHandlersDoesNothingAndAnUndeclaredNameThrows()
	{
		NotificationCenter center = NotificationCenter.GetInstance();
		center.PostNotification("ScoreAdd", this);
		// An undeclared name throws both on post and on add.
		Assert.Throws<KeyNotFoundException>(() => center.PostNotification("Nope"));
		Assert.Throws<KeyNotFoundException>(() => Game.AddEventHandler("Nope", (s, e) => { }));
	}

	[Fact]
	public void CameraStaysInsideItsBox()
	{
		Transform camera = Camera.main.transform;
		Hero.transform.position = new Vector3(10f, 10f, 0f);
		Scenes.Play(4f);
		// A far hero pulls the camera only to x ±3 and y ±2.4.
		Assert.Equal(3f, camera.position.x, 2);
		Assert.Equal(2.4f, camera.position.y, 2);
		Hero.transform.position = new Vector3(-10f, -10f, 0f);
		Scenes.Play(5f);
		Assert.Equal(-3f, camera.position.x, 2);
		Assert.Equal(-2.4f, camera.position.y, 2);
	}

	[Fact]
	public void SignIsHeldOnEachSide()
	{
		Transform left = Helper(-6f, 0f).sign.transform, top = Helper(2f, 4f).sign.transform, bottom = Helper(-2f, -4f).sign.transform;
		Scenes.Play(0.04f);
		// With the camera at the origin, signs are held at x ±3.85 and y ±2.2.
		Assert.Equal(-3.85f, left.position.x, 3);
		Assert.Equal(2.2f, top.position.y, 3);
		Assert.Equal(-2.2f, bottom.position.y, 3);
	}

	[Fact]
	public void EnemyBulletStopsAtAnActiveHelperAndPassesACollectableOne()
	{
		HelperController active = Helper(0.4f, 0f);
		Scenes.Play(0.06f);
		active.enabled = false;
		// With its script disabled, the active helper stays between the shooter and the hero and
		// takes the hit.
		active.transform.position = new Vector3(0f, 1.5f, 0f);
		HelperController collectable = Helper(0f, -1.5f);
		Transform bullet = EnemyFactory.Instance.EnemyBullet_Single;
		Shoot(bullet, new Vector3(0f, 3f, 0f), new Vector3(0f, -0.5f, 0f));
		Scenes.Play(1f);
		Assert.Equal(0.49f, Bar(active), 3);
		Assert.Equal(1f, Bar(Hero));
		// From below, the collectable helper at y = -1.5 lets the bullet through, and the hero
		// loses 0.05.
		Shoot(bullet, new Vector3(0f, -3f, 0f), new Vector3(0f, 0.5f, 0f));
		Scenes.Play(1f);
		Assert.Equal(1f, Bar(collectable));
		Assert.Equal(0.95f, Bar(Hero), 3);
	}
}
