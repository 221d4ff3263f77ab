/*
 * Shows one status icon at a time over a character and keeps it turned toward the main camera.
 * Each frame Update points the transform at the camera and then rotates it a further -90 degrees
 * about its local X axis. EmotiActivation hides every icon and shows the one for the given kind.
 * For a positive time it also starts StopAllAsync, which hides them all again after that many
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Billboard : MonoBehaviour {
	
	private Camera m_Camera;
	private Vector3 m_Correction;
    public GameObject m_Heart;
    public GameObject m_Z;
    public GameObject m_Face;
    public GameObject m_Glass;
    public GameObject m_Exclamation;

    // Use this for initialization
    void Start () {
		m_Camera = Camera.main;
		m_Correction = new Vector3 (-90,0,0);
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt (m_Camera.transform.position, Vector3.up);
        transform.Rotate (m_Correction);
	}

    public void StopAll()
    {
        m_Heart.SetActive(false);
        m_Z.SetActive(false);
        m_Face.SetActive(false);
        m_Glass.SetActive(false);
        m_Exclamation.SetActive(false);
    }
    public void EmotiActivation(EmotiKind emot, float time)
    {
        // An earlier icon's timer must not hide this one.
        StopAllCoroutines();
        StopAll();
        switch (emot)
        {
            case EmotiKind.heart:
                m_Heart.SetActive(true);
                break;
            case EmotiKind.z:
                m_Z.SetActive(true);
                break;
            case EmotiKind.face:
                m_Face.SetActive(true);
                break;
            case EmotiKind.glass:
                m_Glass.SetActive(true);
                break;
            case EmotiKind.exclamation:
                m_Exclamation.SetActive(true);
                break;
            default:
                break;
        }

        // A time of zero or less leaves the icon shown until the next call to StopAll or
        // EmotiActivation.
        if(time > 0)
            StartCoroutine(StopAllAsync(time));
    }
    IEnumerator StopAllAsync(float time)
    {
        yield return new WaitForSeconds(time);
        StopAll();
    }
}
