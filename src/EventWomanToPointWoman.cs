/*
 * Trigger that fires once for WomanDungeon: it snaps her to point with zero rotation, sends her
 * there and makes the Jailer's Fear react to her name.
 */
using UnityEngine;

public class EventWomanToPointWoman : MonoBehaviour {
	public bool used;
	public Transform point;
	void OnTriggerEnter(Collider other){
		if (!used && other.transform.parent!=null && other.transform.parent.name=="WomanDungeon") {
			other.transform.parent.position = point.position;
            other.transform.parent.eulerAngles = Vector3.zero;
			other.transform.parent.GetComponent<IAAbstract>().NewDestination(point.position);
			used = true;
			GameObject.Find("Jailer").GetComponent<Fear>().fearName= "WomanDungeon";
		}	
	}
}
