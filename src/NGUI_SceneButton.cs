/*
 * Click handler that reloads the current scene for retry, or loads MainScene for exit.
 */
using UnityEngine;

public class NGUI_SceneButton : MonoBehaviour {
	public bool isRetryButton;
	public bool isExitButton;

	public void Clicked(){
		if (isRetryButton)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		if (isExitButton)
		{
			Application.LoadLevel("MainScene");
		}
	}
}
