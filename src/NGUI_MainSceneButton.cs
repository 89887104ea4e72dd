/*
 * Menu click handler that quits the application or loads gameSceneName, depending on which flags
 * are set.
 */
using UnityEngine;

public class NGUI_MainSceneButton : MonoBehaviour {
	public bool isPlayButton;
	public bool isExitButton;
	public string gameSceneName;

	public void Clicked(){
		if (isExitButton) {
			Application.Quit();		
			}

			if (isPlayButton) {
				Application.LoadLevel(gameSceneName);
			}			
		}
}
