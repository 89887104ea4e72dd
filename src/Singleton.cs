/*
 * Gives each subclass T one shared Instance, found on first access. It first looks for an existing
 * component of type T. If there is none, it adds one to a GameObject named after the type,
 * creating that object if needed. OnApplicationQuit clears the cached instance, and SetParent
 * moves the object under a named parent, creating the parent if it is missing.
 */
using UnityEngine;
using System;

public abstract class Singleton<T> : MonoBehaviour where T : Component
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				
				if (_instance == null)
				{
					string objName = typeof(T).ToString();
					GameObject obj = GameObject.Find(objName);
					if (obj == null)
					{
						obj = new GameObject();
						obj.name = objName;
					}
					
					_instance = obj.AddComponent<T>();
				}
			}
			
			return _instance;
		}
	}

	public virtual void OnApplicationQuit()
	{
		_instance = null;
	}

	protected void SetParent(String parentGOName)  
	{  
		if (parentGOName != null)
		{
			GameObject parent  = GameObject.Find(parentGOName);  
			if (parent == null) {  
				parent = new GameObject();  
				parent.name = parentGOName;  
			}  
				
			transform.parent = parent.transform;
		} 
	} 
}
