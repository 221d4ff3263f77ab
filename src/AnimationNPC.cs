using UnityEngine;

/// <summary>
/// Any remaining path counts as walking; when stopped, the agent no longer turns the body.
/// </summary>
public class AnimationNPC : MonoBehaviour {
	private NavMeshAgent agent;


	// Use this for initialization
	void Start () {
	
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		if (agent != null) {
			if (agent.remainingDistance > 0)
			{

				agent.updateRotation = true;
				GetComponentInChildren<Animator>().SetBool("Walking", true);
			}
			else
			{
				agent.updateRotation = false;
				GetComponentInChildren<Animator>().SetBool("Walking", false);
			}
		}
	
	}
}
