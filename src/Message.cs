/*
 * A scene-wide message relay. Components register under a string key, and Send forwards a method
 * name with an optional argument to each registered component through SendMessage. Init sets the
 * static instance; until then, Instance logs an error and returns null.
 */
using UnityEngine;
using System.Collections;

public class Message:MonoBehaviour{
	
	private static Message instance = null;
	
	/// <summary>
	/// Maps a key string to an ArrayList of components. Lists are created on first Listen and are
	/// never removed.
	/// </summary>
	private Hashtable listeners = new Hashtable();
	
	public static Message Instance{
		get{
			if(instance == null){
				Debug.LogError("You must have atleast one GameObject with a Message script on in the scene.");
			}
			return instance;
		}
	}
	
	public void Init(){
		if(instance != null){
			Debug.LogError("There is already an instance of the Message class. Should only be one", this);
		}
		// A second Init logs an error but still replaces the earlier instance.
		instance = this;
	}
	
	public void Listen(string listenerType, Component component){
		if(listeners[listenerType] == null){
			listeners[listenerType] = new ArrayList();
		}
		// Duplicates are ignored, so one Send reaches a component at most once.
		if(!((ArrayList)listeners[listenerType]).Contains(component)){
			((ArrayList)listeners[listenerType]).Add(component);
		}
	}
	
	public void StopListen(string listenerType, Component component){
		if(listeners[listenerType] != null){
			((ArrayList)listeners[listenerType]).Remove(component);
		}
	}
	
	public void Send(string listenerType, string methodName){
		// The cast to Object selects the Object overload rather than the float one.
		Send(listenerType, methodName, (Object)null);
	}
	
	public void Send(string listenerType, string methodName, Object value){
		if(listeners[listenerType] != null){
			foreach(Component component in (ArrayList)listeners[listenerType]){
				// Destroyed components compare equal to null and are skipped, but they stay in the
				// list. DontRequireReceiver lets listeners without the method pass silently.
				if(component != null){
					component.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Like the Object overload, this one skips destroyed components.
	/// </summary>
	public void Send(string listenerType, string methodName, float value){
		if(listeners[listenerType] != null){
			foreach(Component component in (ArrayList)listeners[listenerType]){
				if(component != null){
					// The float is boxed into SendMessage's object parameter.
					component.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
