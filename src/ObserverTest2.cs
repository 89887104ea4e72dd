/*
 * Registers doGameOver2 under the "GameOver" key on the GameManager singleton at Start; the
 * handler logs, then removes itself, so it reacts only once.
 */
using UnityEngine;

public class ObserverTest2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
		//Register observers
        //初始时将该观察者注册后事件中心,可以将该观察者挂载的物体与其他物体区分
		Singleton<GameManager>.Instance.AddEventHandler("GameOver",doGameOver2);
	}
	
	void doGameOver2(object sender, System.EventArgs e)
    {
        //观察被调用
        Debug.Log("_2222");
		Singleton<GameManager>.Instance.RemoveEventHandler("GameOver",doGameOver2);
	}
}
