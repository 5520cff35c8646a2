/*
 * Hurts the player when something enters this collider, unless TriggerSelf has disarmed it first.
 */
using UnityEngine;

public class TriggerDeath : Trigger {

	public bool disarmed = false;
	[SerializeField]
	bool _instaKill;

	[SerializeField]
	GazeObject _toDisable;

	void Start()
	{
		
	}
	public override void TriggerSelf ()
	{
		// Disarming is permanent, since nothing in this class sets the flag back.
		disarmed = true;
	}

	void OnTriggerEnter()
	{
		if (!disarmed) 
		{
			// A normal hazard deals 1 damage and an insta-kill one deals 3.
			if (!_instaKill) 
			{
				GameManager.instance.GetHurt (1);
			} else {
				GameManager.instance.GetHurt (3);

			}

			// After the damage, an optional linked GazeObject is told to fail its triggers.
			if (_toDisable != null) {
				_toDisable.FailTheTriggers ();
			}
		}


	}


	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
