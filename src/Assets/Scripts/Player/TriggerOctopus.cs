/*
 * Plays the Animator's "Action" state on trigger, after the empty base call.
 */
using UnityEngine;

public class TriggerOctopus : Trigger {

	// Use this for initialization
	void Start () {

	}

	public override void TriggerSelf ()
	{
		base.TriggerSelf ();

		Animator a = GetComponent<Animator> ();
		a.Play ("Action");
	}
}
