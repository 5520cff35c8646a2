/*
 * Plays the Animator's "Action" state when triggered.
 */
using UnityEngine;

public class TriggerAnimation : Trigger {

	void Start()
	{
		
	}


	public override void TriggerSelf ()
	{
		Animator a = GetComponent<Animator> ();
		a.Play ("Action");

		base.TriggerSelf ();
	}
}
