/*
 * Plays a hit reaction. Hitted starts the Hit animation and a timeHit countdown, and is ignored
 * while a hit is already running. When the countdown ends, Update clears the flag and shakes the
 * camera; if destroy is set, it also plays the particles and destroys the object.
 */
using UnityEngine;

public class HittableScript : MonoBehaviour {
    public bool hit;
    public float timeHit;
    public float actualTimeHit;
    public bool destroy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (actualTimeHit > 0)
        {
            actualTimeHit -= Time.deltaTime;
        }
        else if(hit)
        {
            hit = false;
            GetComponentInChildren<Animator>().SetBool("Hit", false);
            Camera.main.transform.GetComponent<CameraShake>().Shake(0.3f, 1f, 1f);
            if (destroy)
            {
                GetComponentInChildren<ParticleSystem>().Play();
                // ParticleGen is detached first so that it is not destroyed together with this
                // object.
                transform.Find("ParticleGen").parent = null;
                Destroy(this.gameObject);
            }
        }
	}
    public void Hitted()
    {
        if (!hit)
        {
            hit = true;
            actualTimeHit = timeHit;
            GetComponentInChildren<Animator>().SetBool("Hit", true);
        }
    }
}
