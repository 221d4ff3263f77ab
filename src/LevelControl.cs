/*
 * Sends this object back to respawn when its animator's Hit flag is set. Update clears the flag,
 * then Teleport plays the particles, waits 0.4 s, moves the object and plays them again.
 */
using UnityEngine;
using System.Collections;

public class LevelControl : MonoBehaviour {
    public Transform respawn;
	
	// Update is called once per frame
	void Update () {
        if (GetComponentInChildren<Animator>().GetBool("Hit"))
        {
            GetComponentInChildren<Animator>().SetBool("Hit", false);
            StartCoroutine(Teleport());
        }
	}
    IEnumerator Teleport()
    {
        GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.4f);
        transform.position = respawn.position;
        GetComponent<ParticleSystem>().Play();
    }
}
