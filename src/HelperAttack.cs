/*
 * Gives a helper its own auto-aiming gun and health bar. While the helper's HelperController
 * reports isActived, Update sweeps a ray around the weapon until it hits an enemy. It then keeps
 * the gun pointed at that enemy until it moves beyond ray_Distance. Fire runs on a timer and, only
 * while locked, spawns a bullet from the hero pool toward WeaponTarget. HeroPlayerController
 * clears the lock through CleanLockedEnemy when that enemy dies.
 */
using UnityEngine;
using PathologicalGames;

public class HelperAttack : MonoBehaviour
{
	HelperController h_controller;
	public Transform weaponItem;

	private Transform weaponPoint;
	private Transform weaponTarget;
	private float ray_angle;
	private Vector2 ray_direction;
	public float ray_Distance;
	private float RotatePadding;
	public float FireCoolDown;
	public float LockedEnemyTime;
	public Transform Bullet;
	private bool isLockedEnemy=false;
	private Transform lockedEnemy;

	public float HealthMax;

	private float CurrentHealth;
	private float HealthPadding;

	private Transform BloodSprite;

	public Transform deadEffect;
	private Transform dead;

	// Use this for initialization
	void Start ()
	{
		h_controller=GetComponent<HelperController>();
		lockedEnemy=null;
		weaponPoint=weaponItem.FindChild("WeaponPoint");
		weaponTarget=weaponItem.FindChild("WeaponTarget");
		BloodSprite = transform.FindChild("Blood").FindChild("blood");
		// Fire is called every FireCoolDown seconds, starting after one second, whether or not
		// there is a target; Fire itself checks for a lock.
		InvokeRepeating("Fire",1f,FireCoolDown);
		CurrentHealth = HealthMax;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (h_controller.isActived )
		{
			if (!isLockedEnemy )
			{
				// The ray turns clockwise by LockedEnemyTime degrees each frame, so the sweep
				// speed depends on the frame rate.
				ray_angle-=LockedEnemyTime;
				ray_direction = new Vector2(Mathf.Cos (Mathf.Deg2Rad*ray_angle), Mathf.Sin (Mathf.Deg2Rad*ray_angle) );
				Ray2D ray = new Ray2D (weaponPoint.position,ray_direction);
				
				Debug.DrawRay(ray.origin, ray.direction, Color.red);
				
				
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, ray_Distance);
				
				if (hit.collider!=null&&hit.transform.tag =="Enemy")
				{
					// Atan only returns -90 to 90 degrees. For a target left of the gun, the angle
					// becomes 180 minus it and the gun is rotated 180 on X. For example, dx = -1
					// and dy = 1 gives -45, stored as 225.
					RotatePadding= Mathf.Rad2Deg *Mathf.Atan((hit.point.y -weaponItem.position.y)/(hit.point.x -weaponItem.position.x));
					
					if (weaponItem.position.x >hit.point.x)
					{
						RotatePadding=180f - RotatePadding;
						weaponItem.rotation=Quaternion.Euler( new Vector3(180,0,RotatePadding));
					}
					else
					{
						weaponItem.rotation=Quaternion.Euler( new Vector3(0,0,RotatePadding));
						
					}
					
					isLockedEnemy=true;
					lockedEnemy =hit.transform;
					
				}
			}
			else
			{
				if (Vector2.Distance(transform.position,lockedEnemy.position) > ray_Distance)
				{
					isLockedEnemy=false;
					lockedEnemy=null;
				}
				else
				{
					RotatePadding= Mathf.Rad2Deg *Mathf.Atan((lockedEnemy.position.y -weaponItem.position.y)/(lockedEnemy.position.x -weaponItem.position.x));
					
					if (weaponItem.position.x >lockedEnemy.position.x)
					{
						RotatePadding=180f - RotatePadding;
						weaponItem.rotation=Quaternion.Euler( new Vector3(180,0,RotatePadding));
					}
					else
					{
						weaponItem.rotation=Quaternion.Euler( new Vector3(0,0,RotatePadding));
						
					}
				}
				
				
			}
		}
	}

	public void Fire()
	{
		if (h_controller.isActived && isLockedEnemy)
		{
			Transform target = PoolManager.Pools ["HeroPool"].Spawn(Bullet,weaponPoint.position,Quaternion.identity);
			target.GetComponent<BulletMove>().setTarget(weaponTarget.position);
		}
	}

	public Transform GetLockedEnemy()
	{
		return lockedEnemy;
	}

	public void CleanLockedEnemy(Transform e)
	{
		if(e==lockedEnemy)
		{
			lockedEnemy=null;
			isLockedEnemy=false;
		}
	}

	public void Hitted(float dmg)
	{
		
		CurrentHealth -=dmg;
		// Only health below zero counts as death; health of exactly 0 leaves the helper alive with
		// an empty bar.
		if (CurrentHealth <0)
		{
			
			CurrentHealth =0;
			BloodSprite.localScale=Vector3.zero;

			// KillHelper unlinks the helper from the chain and destroys it; the death effect is
			// then spawned at the helper's last position.
			HeroPlayerController.Instance.KillHelper(this.gameObject);

			dead = PathologicalGames.PoolManager.Pools ["HeroPool"].Spawn(deadEffect,transform.position,Quaternion.identity);
			dead.GetComponent<ParticleSystem> ().Play ();

		
		}
		else
		{
			// The *100 and *0.01 cancel out, leaving the health fraction; for example, 30 of 120
			// gives an X scale of 0.25.
			HealthPadding = CurrentHealth *100f /HealthMax *0.01f;
			BloodSprite.localScale= new Vector3(HealthPadding,1f,1f);
		}
	}
}
