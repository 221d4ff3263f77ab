/*
 * Trigger that destroys the parent object of any entering collider whose parent is named Guard.
 */
using UnityEngine;

public class EventSoldierToPointA : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.transform.parent != null && other.transform.parent.name == "Guard") {
			Destroy (other.transform.parent.gameObject);
		}
	}
}
