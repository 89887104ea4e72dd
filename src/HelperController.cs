/*
 * Makes a helper trail the one ahead of it in a chain. Every record_Time seconds each controller
 * stores its BackPos point. An active helper takes the stored point of the helper it follows as
 * its target and moves toward it at the hero's Speed, facing the way it travels. Helpers start
 * inactive with their sign shown, and ActivatedHelper links each one to a leader only once.
 */
using UnityEngine;

public class HelperController : MonoBehaviour
{
	public bool isHelper; 

	public Transform BackPos;
	private Vector3 targetPos;
	private HelperController targetHelper;
	public bool isActived ;

	private float checkPadding;
	//设置标志.
	public GameObject sign;

	private Vector2 record_Pos = Vector2.zero;//上一个RecordPos的位置
	public float record_Time = 0.04f;            //每RecordTime 时间 记录一个record
	private float moveSpeed = 10.0f;             //跟随moveSpeed

	public void Init()
	{
		isActived =false;
		sign.SetActive(true);


	}

	void Start ()
	{
		moveSpeed = HeroPlayerController.Instance.Speed;
	}

	void Update ()
	{
		checkPadding += Time.deltaTime;
		if(checkPadding >= record_Time)
		{
			checkPadding=0;
			UpdateRecordPos();
		}

		// The 0.1 margin stops movement once the helper is close enough to its target, instead of
		// stepping back and forth across it.
		if(isActived && Vector3.Distance(targetPos,transform.position) > 0.1f)
		{


			if (targetPos.x >= transform.position.x )
			{
				if (transform.rotation.y != 0)
				{
					transform.rotation =Quaternion.Euler(new Vector3(0,0,0));
				}

			}
			else
			{
				if (transform.rotation.y != 180)
				{
					transform.rotation =Quaternion.Euler(new Vector3(0,180,0));
				}
			}
			transform.position += (targetPos -transform.position).normalized *moveSpeed *Time.deltaTime;
		}
	} 

	private void UpdateRecordPos()
	{
		record_Pos.x= BackPos.position.x;
		record_Pos.y= BackPos.position.y;

		if (isActived)
		{
			targetPos =new Vector3(targetHelper.GetRecordPos().x,targetHelper.GetRecordPos().y,0);
		}
	}

	public Vector2 GetRecordPos()
	{
		return record_Pos;
	}


	public void ActivatedHelper(HelperController target)
	{
		if (!isActived )
		{
			sign.SetActive(false);
			targetHelper=target;
			isActived =true;
		}
	}

	public void updateTarget(HelperController tt)
	{
		targetHelper=tt;
	}
}
