/*
 * Drives an NPC that chases a goal transform with its NavMeshAgent, falls back to pointToWait when
 * the goal is null, and attacks rats it touches. SetGoal switches between chasing and waiting.
 * Chasing shows a face emoticon and plays a shout chosen by the object's name, once per chase;
 * returning to waiting clears that flag and stops the emoticons. OnTriggerStay starts the attack
 * animation and resets a countdown, which Update runs down before clearing the Attack flag.
 */
using UnityEngine;

public class FollowAttack : MonoBehaviour {
	
	
	public float timeAttack;
	public float actualTimeAttack;

    public Transform pointToWait;

	public Transform goal;
	
	private NavMeshAgent agent;
	
	private bool isAlreadyAngry = false;

    public Vector3 rotateTo = Vector3.zero;

    // Use this for initialization
    void Start () {
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(actualTimeAttack > 0){
			actualTimeAttack -= Time.deltaTime;
		}else{
			GetComponentInChildren<Animator>().SetBool("Attack", false);
		}
		
		// While goal is null this calls SetGoal, which sets goal to pointToWait, so later frames
		// skip it unless goal is cleared again.
		if(goal == null){
			SetGoal(pointToWait);
		}

        if (!agent.pathPending)
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                // Once it has arrived and stopped, the rotation eases toward rotateTo by deltaTime*5
                // per frame, e.g. about 0.08 at 60 fps.
                if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
                {
                    // Done
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rotateTo), Time.deltaTime * 5);
                }
            }
        }


    }
	
	public void SetGoal(Transform g){
		goal = g;

		if(goal != null && goal != pointToWait){
			agent.destination = goal.position;
			
			// isAlreadyAngry limits the emoticon and sound to one per chase; only the waiting
			// branch resets it.
			if(!isAlreadyAngry){
				transform.FindChild("Emoti").GetComponent<Billboard>().EmotiActivation(EmotiKind.face, 0);
				isAlreadyAngry = true;

                switch (name)
                {
                    // enfadado
                    case "Cat":
                        AudioManager.instance.PlaySfx(eSfx.gritogato);
                        break;
                    case "Jailer":
                        AudioManager.instance.PlaySfx(eSfx.gritoHombre);
                        break;
                    case "WomanDungeon":
                        AudioManager.instance.PlaySfx(eSfx.gritoMujer);
                        break;
                    case "Dog":
                        AudioManager.instance.PlaySfx(eSfx.ladridoPerro);
                        break;
                }
			}
			
		}else{
			if(goal == null){
				goal = pointToWait;
			}
			agent.destination = goal.position;
			isAlreadyAngry = false;
			transform.FindChild("Emoti").GetComponent<Billboard>().StopAll();
		}
	}
	
	void OnTriggerStay(Collider col){
		// Nothing happens while the Fear flag is set; otherwise each frame of contact with an
		// object named Rat or Ratticate hits it again.
		if(!GetComponentInChildren<Animator>().GetBool("Fear")){
			if(col.transform.name == "Rat" || col.transform.name == "Ratticate"){
				GetComponentInChildren<Animator>().SetBool("Attack", true);
				actualTimeAttack = timeAttack;
				HittableScript hScript = col.transform.GetComponent<HittableScript>();
				if(hScript != null){
					hScript.Hitted();
				}
			}
		}
	}
}
