/*
 * Each trigger flips this object's active state, showing or hiding it.
 */
using UnityEngine;

public class TriggerTrackToggler : Trigger {

	public override void TriggerSelf ()
	{
		gameObject.SetActive (!gameObject.activeSelf);
		base.TriggerSelf ();
	}
}
