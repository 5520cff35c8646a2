/*
 * Sets GameManager's view distance to _distance, 50 by default, when something enters; drawn as a
 * blue cube.
 */
using UnityEngine;

public class TriggerDrawDepth : MonoBehaviour
{

	[SerializeField]
	float _distance = 50f;

	void OnTriggerEnter()
	{
		GameManager.instance.SetViewDistance (_distance);
	}



	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
