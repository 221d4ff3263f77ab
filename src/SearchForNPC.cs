/*
 * While actived is set, a collider in this trigger whose parent is named nameObjective or
 * Ratticate makes the NPC's FollowAttack chase that parent, unless the NPC's animator has Fear
 * set. When such a collider leaves, the goal is cleared.
 */
using UnityEngine;

public class SearchForNPC : MonoBehaviour 
{	
	public Transform NPC;
	public string nameObjective;
	public bool actived;

	void OnTriggerStay( Collider other )
	{
		if ( actived )
			if ( other.transform.parent != null )
				if ( other.transform.parent.name == nameObjective || other.transform.parent.name == "Ratticate" )
					if ( !NPC.GetComponentInChildren<Animator>().GetBool("Fear") )
						NPC.GetComponent<FollowAttack>().SetGoal( other.transform.parent );
	}

	void OnTriggerExit ( Collider other )
	{
		if ( actived )
			if ( other.transform.parent != null )
				if ( other.transform.parent.name == nameObjective || other.transform.parent.name == "Ratticate" )
					NPC.GetComponent<FollowAttack>().SetGoal( null );

	}
}
