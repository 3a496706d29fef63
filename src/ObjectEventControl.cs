/*
 * Lazily created singleton that relays update, create and delete notifications: a caller passes a
 * source and a payload to a Fire method, and each handler subscribed to the matching event
 * receives both. Nothing is raised when no handler is subscribed.
 */
using UnityEngine;
using System;

public class ObjectEventControl : MonoBehaviour
{

	private static ObjectEventControl sInstance;
	
	public static ObjectEventControl Instance
	{
		get
		{
			if( sInstance == null )
			{
      			GameObject go = new GameObject("ObjectEventControl");
  				sInstance = go.AddComponent<ObjectEventControl>();
			}
			return sInstance;
		}
	}

    // Update Data Event
    public event System.Action<object, object> OnUpdataEvent;

    public void FireDataUpdateEvent(object inSource, object inData)
    {
        if (OnUpdataEvent != null)
        {
            OnUpdataEvent(inSource, inData);
        }
    }

    // Create Data Event
    public event System.Action<object, object> OnCreateEvent;

    public void FireDataCreateEvent(object inSource, object inData)
    {
        if (OnCreateEvent != null)
        {
            OnCreateEvent(inSource, inData);
        }
    }

    // Delete Data Event
    public event System.Action<object, object> OnDeleteEvent;

    public void FireDataDeleteEvent(object inSource, object inData)
    {
        if (OnDeleteEvent != null)
        {
            OnDeleteEvent(inSource, inData);
        }
    }
   
	// Use this for initialization
	void Start () {
	
	}
	
		
	void OnDestroy()
	{
		// Clearing the reference makes the next Instance access build a new object rather than
		// return the destroyed one; handlers subscribed to the old instance do not carry over.
		sInstance = null;
	}
}
