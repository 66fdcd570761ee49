/*
 * Routes named events between components through one EventManager found in the scene. Listeners
 * register a callback under a string name, and TriggerEvent invokes every callback stored under
 * that name. The instance is located on first use and its dictionary is created then, so an active
 * EventManager must exist before any of the static methods run.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {
  private Dictionary<string, UnityEvent> eventDictionary;

  static private EventManager eventManager;

  public static EventManager instance
  {
    get
    {
      if (!eventManager)
      {
        eventManager = FindObjectOfType (typeof (EventManager)) as EventManager;

        if (!eventManager)
        {
          Debug.Log ("There needs to be one active EventManager script on a GameObject in your scene.");
        }
        else
        {
          eventManager.Init (); 
        }
      }

      return eventManager;
    }
  }

  void Init ()
  {
    if (eventDictionary == null)
    {
      eventDictionary = new Dictionary<string, UnityEvent>();
    }
  }


	/// <summary>
	/// Starts listening.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="listener">Listener.</param>
  public static void StartListening (string eventName, UnityAction listener)
  {
    UnityEvent thisEvent = null;
    if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
    {
      thisEvent.AddListener (listener);
    } 
    else
    {
      // The first listener for a name creates that name's UnityEvent.
      thisEvent = new UnityEvent ();
      thisEvent.AddListener (listener);
      instance.eventDictionary.Add (eventName, thisEvent);
    }
  }


	/// <summary>
	/// Stops listening.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="listener">Listener.</param>
  public static void StopListening (string eventName, UnityAction listener)
  {
    // Until a lookup has found the instance nothing can have been registered, so the call returns
    // without searching the scene.
    if (eventManager == null) return;
    UnityEvent thisEvent = null;
    if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
    {
      thisEvent.RemoveListener (listener);
    }
  }


	/// <summary>
	/// Triggers the event.
	/// </summary>
	/// <param name="eventName">Event name.</param>
  public static void TriggerEvent (string eventName)
  {
    // A name with no listeners yet is ignored.
    UnityEvent thisEvent = null;
    if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
    {
      thisEvent.Invoke ();
    }
  }
}
