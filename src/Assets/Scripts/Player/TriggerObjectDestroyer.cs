/*
 * Each time something enters, every object listed in _toDestroy is passed to Destroy.
 */
using UnityEngine;

public class TriggerObjectDestroyer : MonoBehaviour {

	[SerializeField]
	GameObject[] _toDestroy;

	void OnTriggerEnter()
	{
		for (int i = 0; i < _toDestroy.Length; i++) {
			Destroy (_toDestroy [i]);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
