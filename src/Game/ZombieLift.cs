/*
 * At start, moves the object 4 units below its placed position. When triggered, it plays its sound
 * and the Action animation and raises the object back over about two seconds.
 */
using UnityEngine;
using System.Collections;

public class ZombieLift : Trigger {

	private Vector3 _targetPosition;
	private Vector3 _startPosition;

	private Animator _anim;
	private AudioSource _as;

	void Start(){

		_targetPosition = transform.position;
		_startPosition = transform.position - Vector3.up*4;
		transform.position = _startPosition;
		_anim = GetComponent<Animator>();
		_as = GetComponentInChildren<AudioSource>();

	}

	public override void TriggerSelf(){
		_as.Play();
		StartCoroutine(Lift());
	}

	IEnumerator Lift(){
		
		_anim.Play("Action", -1);
		float t = 0;
		while(t < 1){

			// Squaring t eases the rise so it is slow at first and fastest at the end; at t = 0.5
			// the object has risen a quarter of the way.
			transform.position = Vector3.Lerp(_startPosition, _targetPosition, t*t);

			yield return new WaitForEndOfFrame();
			// Adding deltaTime * 0.5 makes t reach 1 after about 2 seconds.
			t += Time.deltaTime*0.5f;
		}
		transform.position = _targetPosition;
	}
}
