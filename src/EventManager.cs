/*
 * Holds a global pause flag and announces pause and resume through static events. Pause and Resume
 * are static and work without the component, which only keeps a single persistent instance.
 */
using UnityEngine;

public class EventManager : MonoBehaviour 
{
	//Class data to share
	public delegate void Action();
	public static event Action OnPause;
	public static event Action OnResume;

	public static EventManager _instance;

	public static bool m_paused = false;

	public static void Pause()
	{		
		m_paused = true;

		// The null check skips raising the event when nothing has subscribed.
		if( OnPause != null )
			OnPause();
	}
	
	public static void Resume()
	{	
		m_paused = false;
		
		if( OnResume != null )
			OnResume();
	}

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;		
			m_paused= false;
			DontDestroyOnLoad(this);	
		} 
		else if ( this != _instance)
		{
			Destroy(this.gameObject);
		}
	}	
}
