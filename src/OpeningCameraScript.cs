/*
 * When a Guard enters this trigger, the camera starts following the Player, events resume and the
 * trigger destroys itself.
 */
using UnityEngine;

public class OpeningCameraScript : MonoBehaviour {
	void OnTriggerEnter(Collider collider)
	{
		if (collider.transform.parent != null && collider.transform.parent.name == "Guard") {
			Camera.main.GetComponent<CameraController>().target = GameObject.FindGameObjectWithTag("Player").transform;
			EventManager.Resume ();
			Destroy (gameObject);
		}
	}

}
