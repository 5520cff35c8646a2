/*
 * When triggered, shifts this object 0.35 units right and 0.25 units down in local space over
 * about a second. Three seconds after the trigger, it eases the object back to the local position
 * it had at start.
 */
using UnityEngine;
using System.Collections;

public class CameraDodge : Trigger {

	private Vector3 _actualPosition;
	private Vector3 _crouchPosition;
	private Vector3 _dodgePosition;
	
	void Start () {
		// Local positions are used, so the offsets follow the parent's orientation.
		_actualPosition = transform.localPosition;
		_crouchPosition = transform.localPosition - Vector3.up * 0.55f;
		_dodgePosition = transform.localPosition + Vector3.right*0.35f - Vector3.up * 0.25f;
	}
	
	public override void TriggerSelf () {
		base.TriggerSelf();
		
		StartCoroutine(Dodge());
		// Both coroutines start together, so the dodge finishes about one second into Wait's
		// three.
		StartCoroutine(Wait());
	}

	IEnumerator Dodge(){
		float t = 0;
		while(t < 1){
			transform.localPosition = Vector3.Lerp(_actualPosition, _dodgePosition, t);
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime*1;
		}
	}

	public IEnumerator Wait(){
		float t = 0;
		while(t < 3){
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		StartCoroutine(StandUp());
	}

	IEnumerator StandUp(){
		// The return starts from the current position, so it begins without a jump.
		Vector3 startPos = transform.localPosition;

		float t = 0;
		while(t < 1){
			transform.localPosition = Vector3.Lerp(startPos, _actualPosition, t);
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
	}
}
