/*
 * Holds an inspector-set list of GameObjects and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListCharacters : MonoBehaviour {

	public List<GameObject> charactersPersistence;
	
}
