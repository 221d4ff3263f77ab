/*
 * Lets the player take the shape of a frightened enemy in front of it. FixedUpdate casts a
 * 1.5-unit forward ray that skips the ignore layers. It flags an enemy when the hit is tagged
 * Enemy and its animator has Fear set. Update sets the B prompt's Fold flag to match and, on Jump
 * after a 1.1 s cooldown, starts Shapeshifting on that enemy's Model. The coroutine puts a copy of
 * that model under the player and grows it while the old one shrinks for about a second. It then
 * destroys the old model and has PlayerMovement find the new Animator.
 */
using UnityEngine;
using System.Collections;

public class PlayerShapeshifting : MightyBehaviour {

    public Animator m_AButtonAnimator;
    public Animator m_BButtonAnimator;

    private float m_TimeToShapeshift;
    private float m_kTimeToShapeshift;
    public LayerMask ignore;

    private Vector3 distance;

    private RaycastHit hit;

    private bool m_EnemyDetected;

    // Use this for initialization
    void Start () {
        m_kTimeToShapeshift = 1.1f;
        m_TimeToShapeshift = m_kTimeToShapeshift;
        m_EnemyDetected = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The cooldown starts at 1.1, so the first shapeshift is possible only after 1.1 s.
        m_TimeToShapeshift -= Time.deltaTime;
        if (m_EnemyDetected)
        {
            m_BButtonAnimator.SetBool("Fold",false);
            m_EnemyDetected = true;
            if (Input.GetButtonDown("Jump") && m_TimeToShapeshift <= 0)
            {
                m_TimeToShapeshift = m_kTimeToShapeshift;
                // hit holds the result of the latest raycast in FixedUpdate.
                StartCoroutine(Shapeshifting(hit.transform.FindChild("Model")));

            }
        }
        else
        {
            m_BButtonAnimator.SetBool("Fold", true);
        }
	}
    void FixedUpdate()
    {
        Debug.DrawRay(transform.position + new Vector3(0, 0.01f, 0), distance, Color.red);
        distance = transform.forward * 1.5f;
        Physics.Raycast(transform.position + new Vector3(0, 0.01f, 0), transform.TransformDirection(Vector3.forward),out hit,Mathf.Abs(Vector3.Distance(transform.position,transform.position + distance)), ~ignore);

        // The hit counts only if it is closer than the 1.5-unit ray length.
        if (hit.transform != null && (Mathf.Abs(Vector3.Distance(transform.position, (transform.position + distance))) > Mathf.Abs(hit.distance)))
        {
            if (hit.transform.tag == "Enemy" && hit.transform.GetComponentInChildren<Animator>().GetBool("Fear"))
            {
                m_EnemyDetected = true;
            }
            else
            {
                m_EnemyDetected = false;
            }
        }
        else
        {
            m_EnemyDetected = false;
        }
    }
    IEnumerator Shapeshifting(Transform enemyShape)
    {
        Debug.Log("Nombre del transform obtenido: " + enemyShape);
        // A separate avatar instance is made for the new model's Animator.
        Avatar auxAvatar = Instantiate(enemyShape.GetComponent<Animator>().avatar);
        float elapsed = 0;
        GetComponent<ParticleSystem>().Play();
        AudioManager.instance.PlaySfx(eSfx.transformation);
        Transform actualShape = transform.FindChild("Model");
        actualShape.GetComponent<Animator>().enabled = false;
        Transform parentShape = actualShape.parent;
        Transform newShape = (GameObject.Instantiate(enemyShape.gameObject, transform.position, transform.rotation) as GameObject).transform;
        newShape.localScale = Vector3.zero;
        
        newShape.name = "Model";
        newShape.parent = parentShape;
        newShape.localPosition = Vector3.zero;

        Animator auxAnimator = newShape.GetComponent<Animator>();
        auxAnimator.enabled = false;
        auxAnimator.avatar = auxAvatar;
        auxAnimator.enabled = true;
        // The player takes the enemy's parent name, which name checks such as Fear's comparison
        // with fearName rely on.
        transform.name = enemyShape.parent.name;

        // The scales follow the time elapsed. For example, at 0.25 s the new model is at scale 0.25
        // and the old one at 0.75.
        while (elapsed < 1)
        {
            yield return null;
            elapsed += Time.deltaTime;
            newShape.localScale = new Vector3(elapsed, elapsed, elapsed);
            actualShape.localScale = new Vector3(1 - elapsed,1- elapsed, 1 - elapsed);
        }

        newShape.localScale = Vector3.one;

        Destroy(actualShape.gameObject);
        // Destroy takes effect at the end of the frame, so waiting one frame keeps
        // GetComponentInChildren from returning the old model's Animator.
        yield return null;
        GetComponent<PlayerMovement>().SearchForAnimator();
        yield return null;
    }

}
