/*
 * IAAbstract agent whose Event and its own Update are both empty.
 */
using UnityEngine;

public class IAStand : IAAbstract {
	public override void Event(){
		
	}
    void Update()
    {
    }
}
