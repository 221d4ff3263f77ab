/*
 * Makes this object its parent's last child on each enable, drawing it on top.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {
	void OnEnable ()
	{
		transform.SetAsLastSibling();
	}
}
