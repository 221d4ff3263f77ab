/*
 * Drives the main menu buttons. Each button plays a click sound, then either starts a scene change
 * through ScreenManager or, for Exit, pauses the game and fills the shared modal panel with an
 * Exit and Cancel choice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainmenuCanvasScript : MonoBehaviour
{			
    public void Awake()
    {
        // PlayMusic ignores the call while music is already playing, so returning to the menu
        // keeps the current track running.
        AudioManager.instance.PlayMusic(eMusic.Menu);       
    }        
    
    //START
	public void StartButtonClick()
	{
        AudioManager.instance.PlaySfx(eSfx.uiSelect);
		ScreenManager._instance.LoadScene ("GameplayScene");
	}
	
	//OPTIONS
	public void OptionsButtonClick()
	{
        AudioManager.instance.PlaySfx(eSfx.uiSelect);
		ScreenManager._instance.LoadScene ("OptionsScene");
	}	
	
	//EXIT	
	public void ExitButtonClick()
	{
		AudioManager.instance.PlaySfx(eSfx.uiSelect);	
		EventManager.Pause();
		ModalPanel choicePanel = ModalPanel._instance;
		choicePanel.gameObject.SetActive(true);		
		
		ModalPanelDetails newChoice = new ModalPanelDetails();		
		newChoice.question="Are you sure?";		
					
		newChoice.button1Details = new EventButtonDetails();
		newChoice.button1Details.buttonTitle = "Exit";
		// Exit plays a sound, then ScreenManager fades to black before quitting the application.
		newChoice.button1Details.action = () =>
		{
			AudioManager.instance.PlaySfx(eSfx.uiScroll);		
			ScreenManager._instance.Close();
		};
		
		newChoice.button2Details = new EventButtonDetails();
		newChoice.button2Details.buttonTitle = "Cancel";
		newChoice.button2Details.action = () =>
		{
			AudioManager.instance.PlaySfx(eSfx.uiBack);			
			return;
		};
		
		choicePanel.NewChoice (newChoice);		
	}
}
