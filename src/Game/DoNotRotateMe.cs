/*
 * Each frame, moves this object to keep its starting world offset from _root, optionally leaving
 * its own height unchanged. It does not follow the root's rotation; instead it turns slowly on its
 * own.
 */
using UnityEngine;

public class DoNotRotateMe : MonoBehaviour {

	private Quaternion _startRotation;
	[SerializeField]
	private Transform _root;

	[SerializeField]
	private bool _fixY;

	private Vector3 _relativePosition;


	void Start () {
		_startRotation = transform.rotation;
		// The offset is captured once in world space, so turning the root does not swing this
		// object around it.
		_relativePosition = transform.position - _root.transform.position;
	
	}
	
	void Update () {

		if(!_fixY){
			transform.position = _root.transform.position + _relativePosition;
		}
		else{
			float f = transform.position.y;
			Vector3 v = _root.transform.position + _relativePosition;
			v.y = f;
			transform.position = v;
		}
		// Spins about local Z at one degree per second.
		transform.Rotate(Vector3.forward*Time.deltaTime);


	}
}
