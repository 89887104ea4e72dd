/*
 * Creates a pickup helper every CreateHelpTime seconds while the game runs. Update advances the
 * timer, shows the whole seconds remaining and fills the progress bar. When time runs out,
 * CreateHelper plays a sound and spawns a random prefab from Helpers at a random point. It then
 * calls Init, so the helper waits inactive until the hero touches it.
 */
using UnityEngine;
using PathologicalGames;

public class HelperManager : Singleton<HelperManager>
{
	private UIProgressBar HelperTimer;
	public int CreateHelpTime;
	private float helperTimerValue;
	public Transform [] Helpers;

	private Vector3 helperPos;
	private Transform helperObject;

	public UILabel timeLaber;
	// Use this for initialization
	void Start ()
	{
		HelperTimer = GameObject.Find("HelperTimer").GetComponent<UIProgressBar>(); 
		HelperTimer.value =(int)helperTimerValue;
		timeLaber.text= (CreateHelpTime - (int)helperTimerValue).ToString()+" sec";


	}
	
	// Update is called once per frame
	void Update ()
	{


		if (!GameManager.Instance.isGameOver)
		{
			helperTimerValue += Time.deltaTime;
			// Truncates to whole seconds; the bar is full at CreateHelpTime.
			HelperTimer.value =(int)helperTimerValue/(float)CreateHelpTime ; 

			// The label counts down in whole seconds; for example, with CreateHelpTime 10 and 3.7
			// seconds elapsed it shows "7 sec".
			timeLaber.text= (CreateHelpTime - (int)helperTimerValue).ToString()+" sec";
			if (helperTimerValue >= CreateHelpTime)
			{
				CreateHelper();
				helperTimerValue=0f;
				
			}
		}

	}

	public void CreateHelper()
	{
		SoundManager.Instance.PlayToolCreateSound();
		helperPos.x= Random.Range(-6.8f,6.8f);
		helperPos.y= Random.Range(-4.8f,4.8f);
		helperPos.z=0f;

		helperObject = PoolManager.Pools ["HeroPool"].Spawn (Helpers[Random.Range(0,Helpers.Length)], helperPos, Quaternion.identity);

		helperObject.GetComponent<HelperController>().Init();
	}
}
