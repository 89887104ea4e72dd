/*
 * Makes the camera trail its target smoothly, keeping the followed point inside the MinXY to MaxXY
 * box and pulling the camera's z toward 0.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;

	private Vector3 targetPos;

	public Vector2 MinXY;

	public Vector2 MaxXY;

	public float smoothSpeed;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.target)
		{
			this.targetPos = this.target.position;
			this.targetPos.z = 0f;
			if (this.targetPos.x < this.MinXY.x)
			{
				this.targetPos.x = this.MinXY.x;
			}
			if (this.targetPos.x > this.MaxXY.x)
			{
				this.targetPos.x = this.MaxXY.x;
			}
			if (this.targetPos.y > this.MaxXY.y)
			{
				this.targetPos.y = this.MaxXY.y;
			}
			if (this.targetPos.y < this.MinXY.y)
			{
				this.targetPos.y = this.MinXY.y;
			}
			// The lerp factor closes a fraction of the remaining gap each frame, so the camera
			// eases in.
			base.transform.position = Vector3.Lerp(base.transform.position, this.targetPos, Time.deltaTime * this.smoothSpeed);
		}
	}
}
