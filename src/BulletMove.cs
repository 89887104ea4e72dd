/*
 * Moves pooled bullets in a straight line and applies damage on trigger contact, hero bullets
 * hurting enemies and other bullets hurting helpers or the player. Whoever spawns a bullet must
 * call setTarget, and Recycle returns it to HeroPool with its state reset.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The bullet stays idle until setTarget is called. It is recycled when it comes within 0.5 units
/// of its target or when it hits something.
/// </summary>
public class BulletMove : MonoBehaviour
{
	private Vector3 BulletTarget;

	private bool isInited;

	public float MoveSpeed;

	private float Org_Move;

	public bool isHeroBullet;

	private bool isDone;

	private void Start()
	{
		// Org_Move keeps the inspector speed so Recycle can rebuild MoveSpeed from it rather than
		// compounding.
		this.Org_Move = this.MoveSpeed;
	}

	private void Update()
	{
		if (!this.isInited)
		{
			return;
		}
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.BulletTarget, Time.deltaTime * this.MoveSpeed);
		if (Vector3.Distance(base.transform.position, this.BulletTarget) < 0.5f)
		{
			this.Recycle();
		}
	}

	public void Recycle()
	{
		// Speed is rescaled on each return to the pool, so the next spawn uses it. For example,
		// Org_Move 4 and Stronger 3 give 4 + 2 × 0.25 = 4.5.
		this.MoveSpeed = this.Org_Move + (Singleton<GameManager>.Instance.Stronger - 1) * 0.25f;
		this.isInited = false;
		this.isDone = false;
		if (this.isHeroBullet)
		{
			PoolManager.Pools["HeroPool"].Despawn(base.transform);
		}
		else
		{
			PoolManager.Pools["HeroPool"].Despawn(base.transform);
		}
	}

	public void setTarget(Vector3 tg)
	{
		this.isInited = true;
		this.BulletTarget = tg;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (this.isHeroBullet)
		{
			if (other.tag == "Enemy" && !this.isDone)
			{
				// isDone stops a second collider touched before the despawn from taking damage
				// too.
				this.isDone = true;
				other.transform.GetComponent<EnemyController>().Hitted(25f);
				this.Recycle();
			}
		}
		else
		{
			// A helper only takes the hit while its HelperController reports isActived; otherwise
			// the bullet passes through.
			if (other.tag == "Helper" && other.transform.GetComponent<HelperController>().isActived && !this.isDone)
			{
				this.isDone = true;
				other.transform.GetComponent<HelperAttack>().Hitted(51f);
				this.Recycle();
			}
			if (other.tag == "Player" && !this.isDone)
			{
				this.isDone = true;
				other.transform.GetComponent<HeroPlayerController>().Hitted(10f);
				this.Recycle();
			}
		}
	}
}
