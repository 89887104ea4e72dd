/*
 * Maps notification names to multicast EventHandler delegates. AddEventHandler and
 * RemoveEventHandler add to or remove from the delegate stored under a name. PostNotification
 * calls that delegate if it is not null, passing a null sender and empty args by default.
 */
using System;
using System.Collections.Generic;

public abstract class INotificationCenter
{

	protected Dictionary<String, EventHandler> eventTable;
	protected INotificationCenter()
	{
		eventTable = new  Dictionary<String, EventHandler>();
	}

	public void PostNotification(String name)
	{
		PostNotification(name, null, EventArgs.Empty);
	}

	public void PostNotification(String name, Object sender )
	{
		PostNotification(name, sender, EventArgs.Empty);
	}

	public void PostNotification(String name, Object sender, EventArgs e)
	{
		if(eventTable[name] != null) 
		{
			eventTable[name](sender, e);
		}
	}

	public void AddEventHandler(String name, EventHandler handler)
	{

		eventTable[name] += handler;
	}

	public void RemoveEventHandler(String name, EventHandler handler)
	{
		eventTable[name] -= handler;
	}
}
