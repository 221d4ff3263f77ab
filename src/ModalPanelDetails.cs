/*
 * Plain data for a modal dialog: a question, an optional icon, and up to three buttons, each with
 * a title and a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EventButtonDetails
{
	public string buttonTitle;
	public UnityAction action;
}

public class ModalPanelDetails{
	public string question;		
	public Sprite iconImage;
	public EventButtonDetails button1Details;
	public EventButtonDetails button2Details;
	public EventButtonDetails button3Details;

}
