using UnityEngine;

public class DeactivateMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
}
