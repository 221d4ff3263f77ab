using UnityEngine;

public class CameraController : MonoBehaviour {
	
	public Transform target;

	public float smooth = 0.5f;
	
	//-- Private Headers --//

	private Vector3 relCameraPos;	// Represents the relative position the camera is in offset relatively to the Player.
	private float relCameraPosMag;	// Represents the same distance as the RelCameraPos but just the magnitude.

	private Vector3 newPos;			// Represents the position the camera wants to go to.

	private float inclinationAngle;
	private float verticalAxis;			// Input param from the player

	// Use this for initialization
	void Awake () {
		// In the start the camera has to be initalized with the distance it's looking at the player.
		relCameraPos = transform.position - target.position;
		// The overhead height is the starting distance minus 0.5; for example, 10 units away gives
		// 9.5 above the target.
		relCameraPosMag = relCameraPos.magnitude - 0.5f;
		inclinationAngle = 0f;
	}
	
	void Update () {
		if(verticalAxis!=0){
			inclinationAngle+=verticalAxis*Time.deltaTime;
			if(inclinationAngle>0.7)
				inclinationAngle= 0.7f;
			else if(inclinationAngle<0f)
				inclinationAngle=0f; 
		}
		
	}
	void FixedUpdate () {


		// Follows the target with the offset captured in Awake, so the starting framing is kept.
		Vector3 playerToCamera = 			target.position + relCameraPos;
		Vector3 playerToCameraBird = 		target.position + Vector3.up * relCameraPosMag;
		
		// A blend of 0 keeps the starting offset and 1 places the camera straight above the
		// target.
		newPos = Vector3.Lerp (playerToCamera, playerToCameraBird, inclinationAngle);
		
		// Each step covers smooth * deltaTime of the remaining gap, for example 0.5 * 0.02 = 1%,
		// so the camera eases in.
		transform.position = Vector3.Lerp (transform.position, newPos, smooth * Time.deltaTime);
		
		SmoothLookAt ();
		
	}
	
	void SmoothLookAt(){
		Vector3 relPlayerPosition = target.position - transform.position;
		Quaternion lookAtRotation = Quaternion.LookRotation(relPlayerPosition,Vector3.up);
		transform.rotation = Quaternion.Lerp(transform.rotation, lookAtRotation, smooth * Time.deltaTime);
	}
	

}
