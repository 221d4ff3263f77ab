using UnityEngine;

public abstract class IAAbstract : MonoBehaviour {

	public Vector3 goal;

	public Transform defaultGoal;

	private bool init = false;

	protected NavMeshAgent agent;

	public abstract void Event();

	// Use this for initialization
	public void Start () {
		agent = GetComponent<NavMeshAgent>();
    }

    public void Init() {
		// A zero goal means unset, so an earlier NewDestination is kept.
		if(defaultGoal != null && goal == Vector3.zero){
			goal = defaultGoal.position;
			agent.destination = goal;
		}
	}

	// Update is called once per frame
	public void Update () {
		// This runs on the first Update, after Start has fetched the agent.
		if(!init){
			init = true;
			Init();
		}
	}

	/*
	 * Object use to change the destination to move the character
	 */
	public void NewDestination(Vector3 trans){
		goal = trans;
		// Para que el AI tenga otro destino
		agent.destination = goal;
	}
}
