/*
 * Links the Options screen to GameData. The toggles show the mute state, their handlers write the
 * flags back, and Back saves the flags to disk before returning to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsCanvasScript : MonoBehaviour 
{
	public Toggle m_MuteSFXToggle;
	public Toggle m_MuteMusicToggle;
	
	void Start () 
	{
		// A toggle is on when its flag is 0, meaning muted; the value-changed handlers store the
		// inverse.
		m_MuteSFXToggle.isOn = GameData._instance.m_GameFxMute == 1 ? false : true;
		m_MuteMusicToggle.isOn = GameData._instance.m_GameMusicMute == 1 ? false : true;
	}	
	
	public void MuteSFXValueChanged()
	{
		GameData._instance.m_GameFxMute = m_MuteSFXToggle.isOn ? 0 : 1;
	}
		
	public void MuteMusicValueChanged()
	{
		GameData._instance.m_GameMusicMute = m_MuteMusicToggle.isOn ? 0 : 1;
	}
	
	//CHANGE LANGUAGE
	public void PrevButtonClick()
	{		
		AudioManager.instance.PlaySfx(eSfx.uiSelect);
	}
	
	public void NextButtonClick()
	{			
		AudioManager.instance.PlaySfx(eSfx.uiSelect);
	}		
	
	//BACK BUTTON
	public void BackButtonClick()
	{		
		AudioManager.instance.PlaySfx(eSfx.uiBack);
		GameData._instance.Save ();
		ScreenManager._instance.LoadScene( "MainmenuScene" );
	}	
}
