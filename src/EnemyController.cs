/*
 * Drives a pooled enemy: it chases the object named Hero, stops inside AttackRange to aim and fire
 * on a fixed timer, and loses health from hits until it dies and returns to EnemyPool. Init must
 * run on each spawn because it sets SpawnHealth and speed from GameManager.Stronger, and Recycle
 * marks the enemy dead so Fire stays silent.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public EnemyFactory.EnemyBulletType BulletType;

	public float HealthMax;

	private float CurrentHealth;

	private float HealthPadding;

	public Transform BloodSprite;

	private Transform TargetHero;

	public float MoveSpeed;

	public float AttackRange;

	private Transform WeaponItem;

	private float RotatePadding;

	public float FireCoolDown;

	private float firePadding;

	private bool isLockedHero;

	private Transform weaponPoint;

	private Transform weaponTarget;

	private bool isDead;

	private Vector3 disPadding;

	private float Org_Speed;

	private float Org_fire;

	private float SpawnHealth;

	private void Awake()
	{
		// These children are cached once, so the prefab needs a Weapon child holding weaponPoint
		// and weaponTarget.
		this.weaponPoint = base.transform.FindChild("Weapon").FindChild("weaponPoint");
		this.weaponTarget = base.transform.FindChild("Weapon").FindChild("weaponTarget");
		this.WeaponItem = base.transform.FindChild("Weapon");
		this.TargetHero = GameObject.Find("Hero").transform;
		this.CurrentHealth = this.HealthMax;
		this.Org_Speed = this.MoveSpeed;
		this.Org_fire = this.FireCoolDown;
	}

	/// <summary>
	/// The timer compares against Org_fire, captured in Awake, so later changes to FireCoolDown are
	/// ignored. Move runs only while the game is not over.
	/// </summary>
	private void Update()
	{
		if (!Singleton<GameManager>.Instance.isGameOver)
		{
			this.firePadding += Time.deltaTime;
			if (this.firePadding >= this.Org_fire)
			{
				this.Fire();
				this.firePadding = 0f;
			}
			this.Move();
		}
	}

	public void Init(Vector3 padding)
	{
		this.isDead = false;
		this.CurrentHealth = this.HealthMax;
		this.BloodSprite.localScale = Vector3.one;
		this.disPadding = padding;
		// Speed grows with Stronger, for example Org_Speed 2 and Stronger 3 give 2.45.
		this.MoveSpeed = this.Org_Speed + Singleton<GameManager>.Instance.Stronger * 0.15f;
		// SpawnHealth is the health-bar denominator. With HealthMax 100 and Stronger 3, both
		// become 140.
		this.CurrentHealth = this.SpawnHealth = this.HealthMax + 20 * (Singleton<GameManager>.Instance.Stronger - 1);
	}

	public void Recycle()
	{
		this.isDead = true;
		PoolManager.Pools["EnemyPool"].Despawn(base.transform);
	}

	public void Move()
	{
		if (this.TargetHero)
		{
			// Turning 180 degrees about Y mirrors the enemy to face the hero.
			if (this.TargetHero.position.x > base.transform.position.x)
			{
				base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			}
			else
			{
				base.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			}
			// disPadding offsets the approach point so enemies do not all stack on the hero;
			// distance is measured in 2D.
			if (Vector2.Distance(base.transform.position, this.TargetHero.position + this.disPadding) > this.AttackRange)
			{
				this.isLockedHero = false;
				// Each axis moves a fraction of the remaining gap per frame, so approach slows
				// near the target and z is pinned to 0.
				base.transform.position = new Vector3(Mathf.Lerp(base.transform.position.x, this.TargetHero.position.x + this.disPadding.x, Time.deltaTime * this.MoveSpeed), Mathf.Lerp(base.transform.position.y, this.TargetHero.position.y + this.disPadding.y, Time.deltaTime * this.MoveSpeed), 0f);
			}
			else
			{
				// isLockedHero is what Fire checks, so an enemy fires only while inside attack
				// range.
				this.isLockedHero = true;
				// Atan gives only -90..90, so the branch
				// below mirrors the aim when the hero is to the left.
				this.RotatePadding = Mathf.Rad2Deg * Mathf.Atan((this.TargetHero.position.y - this.WeaponItem.position.y) / (this.TargetHero.position.x - this.WeaponItem.position.x));
				if (this.WeaponItem.position.x > this.TargetHero.position.x)
				{
					this.RotatePadding = 180f - this.RotatePadding;
					// The X flip keeps the weapon from being drawn upside down when aiming left.
					this.WeaponItem.rotation = Quaternion.Euler(new Vector3(180f, 0f, this.RotatePadding));
				}
				else
				{
					this.WeaponItem.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.RotatePadding));
				}
			}
		}
	}

	public void Hitted(float dmg)
	{
		this.CurrentHealth -= dmg;
		// Death needs health below zero; exactly zero leaves the enemy alive with an empty bar.
		if (this.CurrentHealth < 0f)
		{
			this.CurrentHealth = 0f;
			this.BloodSprite.localScale = Vector3.zero;
			Singleton<HeroPlayerController>.Instance.killEnemy(base.transform);
			Singleton<SoundManager>.Instance.PlayZDeadSound();
			Singleton<GameManager>.Instance.ShowBloodEffect(base.transform.position);
			// Range with integer bounds excludes the upper one, so the score gain is 1 to 5.
			Singleton<GameManager>.Instance.addScore(UnityEngine.Random.Range(1, 6));
			this.Recycle();
		}
		else
		{
			// The health bar width is the fraction of this spawn's health left. For example, 75 of
			// 100 gives a scale of 0.75.
			this.HealthPadding = this.CurrentHealth * 100f / this.SpawnHealth * 0.01f;
			this.BloodSprite.localScale = new Vector3(this.HealthPadding, 1f, 1f);
		}
	}

	public void Fire()
	{
		if (this.isLockedHero && !this.isDead)
		{
			Singleton<SoundManager>.Instance.PlayPoliceGunSound();
			Transform bullet = PoolManager.Pools["HeroPool"].Spawn(Singleton<EnemyFactory>.Instance.EnemyBullet_Single, this.weaponPoint.position, Quaternion.identity);
			// Each shot aims at weaponTarget jittered by up to 1.1 units on x and y, so shots
			// spread.
			bullet.GetComponent<BulletMove>().setTarget(this.weaponTarget.position + new Vector3(UnityEngine.Random.Range(-1.1f, 1.1f), UnityEngine.Random.Range(-1.1f, 1.1f), 0f));
		}
	}
}
