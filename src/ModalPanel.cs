using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The choice panel: shows a question, an icon when one is given and a button for each detail;
/// a click runs the button's action and closes the panel.
/// </summary>
public class ModalPanel : MonoBehaviour {
	public Text m_Question;
	public Image m_IconImage;
	public Button m_Button1;
	public Button m_Button2;
	public Button m_Button3;

	public static ModalPanel _instance;

	void Awake () {
		_instance = this;
	}

	public void NewChoice (ModalPanelDetails details) {
		m_Question.text = details.question;
		m_IconImage.sprite = details.iconImage;
		m_IconImage.enabled = details.iconImage != null;
		SetButton (m_Button1, details.button1Details);
		SetButton (m_Button2, details.button2Details);
		SetButton (m_Button3, details.button3Details);
	}

	// A null detail hides its button.
	private void SetButton (Button button, EventButtonDetails details) {
		button.gameObject.SetActive (details != null);
		if (details == null)
			return;
		button.GetComponentInChildren<Text> ().text = details.buttonTitle;
		button.onClick.RemoveAllListeners ();
		button.onClick.AddListener (details.action);
		button.onClick.AddListener (ClosePanel);
	}

	private void ClosePanel () {
		gameObject.SetActive (false);
	}
}
