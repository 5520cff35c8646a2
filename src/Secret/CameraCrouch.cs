/*
 * When triggered, lowers this object's parent by 0.55 units over about one second. Nine seconds
 * after the trigger, it eases the parent back to the position it had at start over about one more
 * second.
 */
using UnityEngine;
using System.Collections;

// AT SOME SPOT IN THE GAME, CAMERA CROUCHES

public class CameraCrouch : Trigger {

	private Vector3 _actualPosition;
	private Vector3 _crouchPosition;
	private Vector3 _dodgePosition;

	// Use this for initialization
	void Start () {
		// Positions are captured in the parent's local space at start, so movement of the objects
		// above it carries them along.
		_actualPosition = transform.parent.localPosition;
		_crouchPosition = transform.parent.localPosition - Vector3.up * 0.55f;
		_dodgePosition = transform.parent.localPosition + Vector3.right*0.35f - Vector3.up * 0.25f;
	}
	
	public override void TriggerSelf () {
		base.TriggerSelf();
		
		StartCoroutine(Crouch());
		// Wait runs alongside Crouch, so the nine seconds count from the trigger and not from the
		// end of the crouch.
		StartCoroutine(Wait());
	}

	IEnumerator Crouch(){
		float t = 0;
		while(t < 1){
			transform.parent.localPosition = Vector3.Lerp(_actualPosition, _crouchPosition, t);
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime*1;
		}
	}

	public IEnumerator Wait(){
		float t = 0;
		while(t < 9){
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
		StartCoroutine(StandUp());
	}

	IEnumerator StandUp(){
		// The return starts from wherever the parent is now, so it begins without a jump.
		Vector3 startPos = transform.parent.localPosition;

		float t = 0;
		while(t < 1){
			transform.parent.localPosition = Vector3.Lerp(startPos, _actualPosition, t);
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
		}
	}
}
