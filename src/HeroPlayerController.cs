/*
 * Controls the player hero: its auto-aiming gun, movement toward the held touch or mouse point,
 * health, and the chain of helpers behind it. mHelpers holds the hero at index 0, followed by
 * helpers in the order they joined. Each new helper follows the previous last entry, and
 * KillHelper relinks the chain when one dies. killEnemy clears that enemy's lock on the hero and
 * on every helper. Losing all health posts the "GameOver" notification that GameManager handles.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class HeroPlayerController : Singleton<HeroPlayerController>
{
	private LineRenderer touchLiner;
	private Vector3 touchPos;
	private Vector3 orgPos;
	public float Speed;
	private Transform weaponPoint;
	private Transform weaponTarget;
	public Transform weaponItem;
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

	private HelperController helperPadding;
	private HelperController helperPaddingLast;

	private Transform PosItem;
	
	public List<GameObject> mHelpers = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		// The hero sits at index 0, so the first helper follows it, and loops over helpers start
		// at index 1.
		mHelpers.Add(this.gameObject);
		lockedEnemy=null;
		weaponPoint=transform.FindChild("Weapon").FindChild("WeaponPoint");
		weaponTarget=transform.FindChild("Weapon").FindChild("WeaponTarget");
		BloodSprite = transform.FindChild("Blood").FindChild("blood");
		touchLiner = transform.FindChild("Liner").GetComponent<LineRenderer>();
		touchLiner.enabled =false;
		InvokeRepeating("Fire",1f,FireCoolDown);
		CurrentHealth = HealthMax;

		PosItem=transform.FindChild("POS");
		PosItem.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//测试关卡使用自动寻敌
		
		if (!isLockedEnemy )
		{
			// The ray sweeps clockwise by LockedEnemyTime degrees per frame until it hits an
			// object tagged Enemy, then stays locked on it.
			ray_angle-=LockedEnemyTime;
			ray_direction = new Vector2(Mathf.Cos (Mathf.Deg2Rad*ray_angle), Mathf.Sin (Mathf.Deg2Rad*ray_angle) );
			Ray2D ray = new Ray2D (weaponPoint.position,ray_direction);
			
			Debug.DrawRay(ray.origin, ray.direction, Color.red);
			
			
			RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, ray_Distance);
			
			if (hit.collider!=null&&hit.transform.tag =="Enemy")
			{
				// Targets on the left mirror the angle and flip the gun on X.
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
			// The lock is dropped once the enemy is farther than ray_Distance from the hero, and
			// the sweep then resumes from its last angle.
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

		// On the frame the button goes down, only the line and marker appear; movement starts on
		// the following frames while the button is held.
		if (Input.GetMouseButtonDown(0))
		{
			touchLiner.enabled=true;
			PosItem.gameObject.SetActive(true);
		}
		else  if (Input.GetMouseButton(0))
		{
			//获取当前触摸的位置   也就是鼠标点击的位置
			touchPos= Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchPos.z=-1f;
			PosItem.position=touchPos;

			orgPos = transform.position;
			// The line starts slightly below the hero and 0.07 to the side facing the touch point.
			orgPos.y -= 0.1f ;
			orgPos.z=-1f;

			if (touchPos.x >= orgPos.x)
			{
				orgPos.x+=0.07f;
				if (transform.rotation.y != 0)
				{
					transform.rotation =Quaternion.Euler(new Vector3(0,0,0));
				}
				
			}
			else
			{
				orgPos.x-=0.07f;
				if (transform.rotation.y != 180)
				{
					transform.rotation =Quaternion.Euler(new Vector3(0,180,0));
				}
			}
			touchLiner.SetPosition(0,orgPos);
			touchLiner.SetPosition(1,touchPos);

			// Moves Speed units per second in a straight line toward the touch point.
			transform.position = transform.position + (touchPos -transform.position).normalized * Speed*Time.deltaTime; 

		}
		else if (Input.GetMouseButtonUp(0))
		{
			touchLiner.enabled=false;
			touchLiner.SetPosition(1,orgPos);
			PosItem.gameObject.SetActive(false);
		}
	}

	public void Fire()
	{
		if (isLockedEnemy)
		{
			SoundManager.Instance.PlayHeroGunSound(SoundManager.GunSoundType.PistolSound);
			Transform target = PoolManager.Pools ["HeroPool"].Spawn(Bullet,weaponPoint.position,Quaternion.identity);
			target.GetComponent<BulletMove>().setTarget(weaponTarget.position);
		}
	}

	public Transform GetLockedEnemy()
	{
		return lockedEnemy;
	}

	public void CleanLockedEnemy()
	{

		lockedEnemy=null;
		isLockedEnemy=false;
	}

	public void killEnemy(Transform e)
	{
		if(e==lockedEnemy)
		{
			CleanLockedEnemy();
		}

		for(int i=1;i<mHelpers.Count;i++)
		{


			mHelpers[i].GetComponent<HelperAttack>().CleanLockedEnemy(e);

		}
	}

	public void Hitted(float dmg)
	{
		
		CurrentHealth -=dmg;
		// As with helpers, only health below zero ends the game.
		if (CurrentHealth <0)
		{
			
			CurrentHealth =0;
			BloodSprite.localScale=Vector3.zero;
			SoundManager.Instance.PlayMDeadSound();
			NotificationCenter.GetInstance().PostNotification("GameOver");
			this.gameObject.SetActive(false);
			
		}
		else
		{
			HealthPadding = CurrentHealth *100f /HealthMax *0.01f;
			BloodSprite.localScale= new Vector3(HealthPadding,1f,1f);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Helper")
		{
			helperPadding = other.GetComponent<HelperController> ();
			if (!helperPadding.isActived)
			{
				// The new helper follows whatever was last in the chain, so touching A and then B
				// makes A follow the hero and B follow A. A helper that is already active is
				// ignored.
				helperPaddingLast=mHelpers[mHelpers.Count-1].GetComponent<HelperController>();
				mHelpers.Add(other.gameObject);
				helperPadding.ActivatedHelper(helperPaddingLast);
			}
		
		}
	}

	public void KillHelper(GameObject deadHelper)
	{
		// A helper at the tail is simply removed. A helper in the middle is removed after the one
		// behind it is pointed at the one in front. For example, in the chain hero, A, B, C,
		// losing B makes C follow A.
		if ( mHelpers.IndexOf( deadHelper) == mHelpers.Count -1)
		{
			//若为尾部
			mHelpers.Remove(deadHelper);
		}
		else
		{
			//若为中部，则传递影响
			int padding = mHelpers.IndexOf( deadHelper);

			mHelpers[padding+1].GetComponent<HelperController>().updateTarget(mHelpers[padding-1].GetComponent<HelperController>());
			mHelpers.Remove(deadHelper);
		}


		// The helper is destroyed rather than returned to the pool, so the object is gone for
		// good.
		Object.Destroy (deadHelper);
	}
}
