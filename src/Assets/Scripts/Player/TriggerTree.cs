/*
 * Plays the Animator's "Safe" state when triggered.
 */
using UnityEngine;

public class TriggerTree : Trigger
{


	void Start()
	{
		
	}
	public override void TriggerSelf ()
	{
		Animator a = GetComponent<Animator> ();
		a.Play ("Safe");
		base.TriggerSelf ();
	}
}
