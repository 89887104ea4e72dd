/*
 * Sizes this camera's viewport to the screen rectangle spanned by two world-space corner markers
 * as seen through sourceCamera, scaling its orthographic size to match, every LateUpdate and also
 * in edit mode.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera"), RequireComponent(typeof(Camera)), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public float fullSize = 1f;

	public Camera sourceCamera;

	public Transform topLeft;

	public Transform bottomRight;

	private Camera mCam;

	private void Start()
	{
		this.mCam = base.camera;
		if (this.sourceCamera == null)
		{
			this.sourceCamera = Camera.main;
		}
	}

	private void LateUpdate()
	{
		if (this.topLeft != null && this.bottomRight != null)
		{
			Vector3 topLeftPoint = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			Vector3 bottomRightPoint = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			// Viewport rects start bottom-left, so y comes from bottomRight. For example, corners
			// at screen y 600 and 200 on an 800-pixel screen give y 0.25 and height 0.5.
			Rect rect = new Rect(topLeftPoint.x / Screen.width, bottomRightPoint.y / Screen.height, (bottomRightPoint.x - topLeftPoint.x) / Screen.width, (topLeftPoint.y - bottomRightPoint.y) / Screen.height);
			float size = this.fullSize * rect.height;
			// Values are assigned only on change, avoiding needless camera updates.
			if (rect != this.mCam.rect)
			{
				this.mCam.rect = rect;
			}
			if (this.mCam.orthographicSize != size)
			{
				this.mCam.orthographicSize = size;
			}
		}
	}
}
