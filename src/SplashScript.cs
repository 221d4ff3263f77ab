/*
 * Waits four seconds after Start, then asks ScreenManager once to load the main menu; m_Ended
 * stops the request from repeating.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour 
{
	private float m_TimeToFinish;

	private bool m_Ended;

	void Start () 
	{
		m_TimeToFinish = 4.0f;
		m_Ended = false;
	}
	
	void Update () 
	{
		m_TimeToFinish -= Time.deltaTime;
		
		if ( !m_Ended && m_TimeToFinish <= 0.0f )
		{
			m_Ended = true;
			ScreenManager._instance.LoadScene("MainmenuScene");
		}
	}
}
