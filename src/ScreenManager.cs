/*
 * Handles scene changes and quitting behind a full-screen black Image that fades in and out.
 * LoadScene fades to black, loads LoadingScene and fades back. It then loads the target in the
 * background, shows progress in m_PercentageLoaded, and lets the scene activate only after
 * progress reaches 89 and at least 3.5 seconds have passed, fading to black first and back to
 * clear afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScreenManager : MonoBehaviour 
{	
	[SerializeField] private Image m_BlackPanel;
    [SerializeField] public int m_PercentageLoaded;

    public static ScreenManager _instance = null;
		
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;		
			DontDestroyOnLoad(this);		
			// The first instance fades out whatever alpha the panel starts with, revealing the
			// first scene.
			StartCoroutine (FadeOut ());
		} 
		else if ( this != _instance )
		{
			Destroy(this.gameObject);
		}
	}
			
	//CHANGE SCENE
	public void LoadScene(string sceneName)
	{		
		StartCoroutine (LoadSceneAsync(sceneName));
	}	
	
	IEnumerator LoadSceneAsync(string sceneName)
	{		
		//FADE OUT
		yield return StartCoroutine (FadeIn ());

		//LOAD LOADING SCENE
		yield return SceneManager.LoadSceneAsync ("LoadingScene");
		
		//FADE IN
		yield return StartCoroutine (FadeOut ());    

        float timeToFinishLoad = Time.realtimeSinceStartup + 3.5f;
		AsyncOperation async = SceneManager.LoadSceneAsync (sceneName);
            async.allowSceneActivation = false;  

          while (!async.isDone) 
          {
            m_PercentageLoaded = (int)(async.progress * 100);       

            // Unity holds progress at 0.9 while activation is off, so this threshold marks the end
            // of loading; the time check keeps the loading screen up for at least 3.5 seconds.
            if ( m_PercentageLoaded >= 89 && !async.allowSceneActivation && timeToFinishLoad <= Time.realtimeSinceStartup)
            {
                yield return StartCoroutine(FadeIn());
                async.allowSceneActivation = true;
                break;
            }

            yield return null;
        }
		
		//FADE OUT
		yield return StartCoroutine (FadeOut ());    
	}
	
	//CLOSE GAME
	public void Close()
	{
		StartCoroutine (Exit ());
	}
	
	IEnumerator Exit()
	{		
		//FADE OUT
		yield return StartCoroutine (FadeIn ());
		
		Application.Quit ();
	}
	
	//FADE OUT EFECT
	public IEnumerator FadeIn()
	{
		m_BlackPanel.enabled = true;
		
		Color spriteColor = m_BlackPanel.color;
		
		float fadeSpeed = 1f;
		
		// With fadeSpeed 1, alpha rises by deltaTime each frame, so a fade from 0 to 1 takes about
		// one second; the assignment after the loop sets alpha to exactly 1.
		while( spriteColor.a < 1f )
		{
			yield return null;
			
			spriteColor.a += fadeSpeed * Time.deltaTime;
			m_BlackPanel.color = spriteColor;
		}    
		
		spriteColor.a = 1f;
		m_BlackPanel.color = spriteColor;                
	}

	public IEnumerator FadeOut()
	{				
		Color spriteColor = m_BlackPanel.color;
		
		float fadeSpeed = 1f;
		
		while( spriteColor.a > 0f )
		{
			yield return null;
			
			spriteColor.a -= fadeSpeed * Time.deltaTime;
			m_BlackPanel.color = spriteColor;
		}    
		
		spriteColor.a = 0f;
		m_BlackPanel.color = spriteColor;
		// The panel is disabled once clear, so it no longer draws over the scene.
		m_BlackPanel.enabled = false;
	}
}
