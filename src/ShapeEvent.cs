/*
 * When the character is named Rat, shows an exclamation emote on the first frame while timeToNext
 * still equals 1.0, plays the jump animation for timeToNext seconds, then stops jumping and sends
 * the NavMeshAgent to pointToMove.
 */
using UnityEngine;

public class ShapeEvent : MonoBehaviour 
{
	public Transform pointToMove;
	public Transform character;
	public float timeToNext = 1.0f;

	void Start () 
	{
	
	}
	

	void Update () 
	{
		if ( character.name == "Rat")
			if ( timeToNext > 0.0f )
			{	
				if ( timeToNext == 1.0f)
					GetComponentInChildren<Billboard>().EmotiActivation( EmotiKind.exclamation, 2.0f );
				timeToNext -= Time.deltaTime;
				GetComponentInChildren<Animator>().SetBool("Jump", true);
				if ( timeToNext < 0.0f )
				{
					GetComponentInChildren<Animator>().SetBool("Jump", false);
					GetComponent<NavMeshAgent>().destination = pointToMove.position;
				}
			}
	}
}
