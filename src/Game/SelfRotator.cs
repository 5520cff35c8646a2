/*
 * Spins the object about _axis in local space every frame, at _speed times the axis length in
 * degrees per second.
 */
using UnityEngine;

public class SelfRotator : MonoBehaviour {

	[SerializeField]
	private Vector3 _axis;

	[SerializeField]
	private float _speed;
	
	void Start () {

	
	}
	
	void Update () {
	
		transform.Rotate(_axis*Time.deltaTime*_speed);
	}
}
