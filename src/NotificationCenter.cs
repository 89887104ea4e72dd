using UnityEngine;

public class NotificationCenter : INotificationCenter
{
	private static NotificationCenter singleton;

	//Define some event key for observers to register.
	//观察者绑定的事件
	private event System.EventHandler GameOver;  //游戏结束
	private event System.EventHandler ScoreAdd;  //增加分数

	//构造函数指定了关联哪个事件
	private NotificationCenter()
	{
		// Copies each event's current delegate, still null here, into the table under its string
		// key.
		eventTable["GameOver"] = GameOver;//注册GameOver事件
		eventTable["ScoreAdd"] = ScoreAdd;//注册ScoreAdd事件
	}
	
	//为了能提供全局访问构造静态方法
	public static NotificationCenter GetInstance()
	{
		if (singleton == null)
		{
			singleton = new NotificationCenter();
		}
		return singleton;
	}
}
