/*
 * Plain data holder for one object's saved state: position, rotation, destroyed and fear flags,
 * and navigation goal.
 */
using UnityEngine;

public class PersistenceObject {
	public Vector3 _pos;
	public Vector3 _rot;
	public bool _destroyed;
	public bool _fear;
    public Vector3 _goal;
	

	
	public PersistenceObject(bool destroy, Vector3 pos, Vector3 rot, bool fear, Vector3 goal){
		_fear = fear;
		_pos = pos;
		_rot = rot;
		_destroyed = destroy;
        _goal = goal;
		


		
	}


}
