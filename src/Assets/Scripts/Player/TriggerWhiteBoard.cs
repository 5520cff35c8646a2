/*
 * Calls GameManager.WhiteBoardActivate whenever something enters this collider; drawn as a red
 * cube.
 */
using UnityEngine;

public class TriggerWhiteBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter()
	{
		GameManager.instance.WhiteBoardActivate ();
	}


	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
