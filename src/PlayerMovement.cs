/*
 * Moves the player from the Horizontal and Vertical axes. Update turns input into a facing
 * direction and turns the player smoothly toward it. FixedUpdate then drives the Rigidbody along
 * the current forward direction and keeps its vertical velocity. Input is ignored while m_paused
 * is set, and Start sets it.
 */
using UnityEngine;

public class PlayerMovement : MightyBehaviour {
	private float turningSpeed;		// Speed of movement along a circle

	private Vector3 facingDir;
	
	private bool isMoving;
	private Vector3 distance = Vector3.zero;

	public float movementSpeed = 0.035f;

    private Transform m_Camera;
    private Vector3 cameraOriginalGroundPos;

	private Animator animator;

	

	// Use this for initialization
	void Start () {
		turningSpeed = 11.5f;
		facingDir = Vector3.zero;

		isMoving = false;

        m_Camera = Camera.main.transform;

        // This is the camera's offset from the player, measured at the player's height.
        cameraOriginalGroundPos = new Vector3(m_Camera.position.x, transform.position.y, m_Camera.position.z);

        cameraOriginalGroundPos -= transform.position;

        SearchForAnimator();

		m_paused = true;

	}

	void FixedUpdate(){
		distance = Vector3.zero;

		if (isMoving) {
            // Speed scales with the input's magnitude; with both axes at 1 the magnitude is about
            // 1.41.
            distance = transform.forward * movementSpeed * facingDir.magnitude ;
			GetComponent<Rigidbody>().velocity = new Vector3(distance.x,GetComponent<Rigidbody>().velocity.y,distance.z);
		} else 
			GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
	}
	
	// Update is called once per frame
	void Update () {
		//PlayerController*************************
		if (!m_paused) {
			float h_input = -Input.GetAxis ("Horizontal");
			float v_input = -Input.GetAxis ("Vertical");
			
			if (h_input != 0 || v_input != 0) {
                facingDir = new Vector3(h_input, 0, v_input);

                // Turns the input 45 degrees about the vertical axis, so straight stick input maps
                // to a diagonal in world X and Z.
                facingDir = Quaternion.AngleAxis(-45, Vector3.up) * facingDir;




                isMoving = true;

				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(facingDir),Time.deltaTime*turningSpeed);
            }
			else {
				isMoving = false;
			}
			if(animator!=null)
				animator.SetBool ("Walking", isMoving);
		}
	}

	public void SearchForAnimator(){
		
		animator = transform.GetComponentInChildren<Animator> ();
	}
	


}
