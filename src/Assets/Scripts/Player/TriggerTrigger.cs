/*
 * Passes entry into this collider on to another Trigger's TriggerSelf, so one volume can fire an
 * effect placed elsewhere.
 */
using UnityEngine;

public class TriggerTrigger : MonoBehaviour {

	[SerializeField]
	Trigger _triggerToTrigger;

	// Use this for initialization
	void Start () 
	{
	
	}

	void OnTriggerEnter()
	{
		// _triggerToTrigger must be assigned for this call.
		_triggerToTrigger.TriggerSelf ();
	}

	/// <summary>
	/// Gizmo colors: cyan for an audio target, green for an animation target, white for any other
	/// target, yellow when nothing is assigned but a TriggerLight is on this object, magenta
	/// otherwise.
	/// </summary>
	void OnDrawGizmos()
	{
		Color c = Color.white;

		if (_triggerToTrigger != null) {
			if (_triggerToTrigger.transform
			    .GetComponent<TriggerAudio> () != null) {
				c = Color.cyan;
			} else if (_triggerToTrigger.transform
				         .GetComponent<TriggerAnimation> () != null) {
				c = Color.green;
				Gizmos.color = c;
			}
		} else if (GetComponent<TriggerLight> () != null) {
			c = Color.yellow;
		} else {
			c = Color.magenta;
		}

		Gizmos.color = c;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}

}
