using UnityEngine;

public class EndingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Pressing Jump on the ending screen loads the main menu scene.
        if (Input.GetButtonDown("Jump"))
        {
            ScreenManager._instance.LoadScene("MainmenuScene");
        }
    }
}
