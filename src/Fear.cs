/*
 * Puts a character into a fear state when it collides with the object named fearName. Start copies
 * the fear field into the animator's Fear flag.
 */
using UnityEngine;

public class Fear : MonoBehaviour {
    public string fearName;
    public bool fear;
	// Use this for initialization
	void Start () {
        GetComponentInChildren<Animator>().SetBool("Fear", fear);
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.transform.name == fearName)
        {
            // The fall sound and the camera shake play only on the first such collision, because
            // later collisions find Fear already true.
            if (!GetComponentInChildren<Animator>().GetBool("Fear"))
            {
                AudioManager.instance.PlaySfx(eSfx.caida);
                Camera.main.transform.GetComponent<CameraShake>().Shake(0.3f, 0.5f, 0.5f);
            }
            GetComponentInChildren<Animator>().SetBool("Fear", true);
            fear = true; 

            // Setting the destination to the current position halts the agent where it stands.
            if (GetComponent<NavMeshAgent>() != null)
                GetComponent<NavMeshAgent>().destination = transform.position;

            transform.FindChild("Emoti").GetComponent<Billboard>().StopAll();
            transform.FindChild("Emoti").GetComponent<Billboard>().EmotiActivation(EmotiKind.z,0);
            
        }

    }
}
