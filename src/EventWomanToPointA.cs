/*
 * Trigger that fires once for the WomanDungeon character. It shows a heart over the Jailer for 3
 * seconds, calls the woman's Event and marks itself used. After that, Update counts timeAttack
 * down; once it reaches zero, it sets actived on nextEvent's SearchForNPC on every frame.
 */
using UnityEngine;

public class EventWomanToPointA : MonoBehaviour {
	public Transform nextEvent;
	public bool used;
    public float timeAttack = 2;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (used)
        {
            if (timeAttack > 0)
            {
                timeAttack -= Time.deltaTime;
            }
            else
            {
                if (nextEvent != null)
                {
                    nextEvent.GetComponent<SearchForNPC>().actived = true;
                }
            }
        }
	}
	void OnTriggerEnter(Collider other){
		if (!used && other.transform.parent!=null && other.transform.parent.name=="WomanDungeon") {
            GameObject.Find("Jailer").GetComponentInChildren<Billboard>().EmotiActivation(EmotiKind.heart, 3.0f);
            IAAbstract womanIA = other.transform.parent.GetComponent<IAAbstract>();
            womanIA.Event();
            used = true;
        }
	}
}
