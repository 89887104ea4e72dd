/*
 * Lets the player direct the boss: each left click turns the cursor into a world point and
 * launches a pooled bomb from the BossWeapon child toward it, while the boss drifts right at speed
 * every frame.
 */
using PathologicalGames;
using UnityEngine;

public class BossController : Singleton<BossController>
{
	public Transform BombBullet;

	private Transform bossWeaponPos;

	private Transform bombBullet;

	private float TargetX;

	private float TargetY;

	public float speed;

	private void Start()
	{
		this.bossWeaponPos = base.transform.FindChild("BossWeapon");
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.TargetX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			this.TargetY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			// Both coordinates come from the same click, converted through the main camera into
			// world space.
			this.FireBomb(this.TargetX, this.TargetY);
		}
		this.Move();
	}

	private void Move()
	{
		base.transform.position += Vector3.right * this.speed * Time.deltaTime;
	}

	private void FireBomb(float x, float y)
	{
		this.bombBullet = PoolManager.Pools["HeroPool"].Spawn(this.BombBullet, this.bossWeaponPos.position, Quaternion.identity);
		// Parabola.setMove receives the click point as its flight target.
		this.bombBullet.GetComponent<Parabola>().setMove(x, y);
	}
}
