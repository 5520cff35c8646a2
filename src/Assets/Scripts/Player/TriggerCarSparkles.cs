/*
 * Entering this collider calls GameManager.ToggleWheel with the configured side, which is right by
 * default.
 */
using UnityEngine;

public class TriggerCarSparkles : MonoBehaviour {

	public enum Side
	{
		left,
		right
	}
	[SerializeField]
	Side _side = Side.right;

	void OnTriggerEnter()
	{
		GameManager.instance.ToggleWheel (_side);

	}



	void OnDrawGizmos()
	{
		Gizmos.color = Color.grey;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
