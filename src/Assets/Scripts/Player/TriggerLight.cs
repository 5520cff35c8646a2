/*
 * On entry, enables the assigned LightSource and registers it with LightSystem. The gizmo is
 * yellow when a source is assigned and magenta when not.
 */
using UnityEngine;

public class TriggerLight : Trigger {


	[SerializeField]
	LightSource _lightSource;

	public void OnTriggerEnter()
	{
		// The base TriggerSelf is empty.
		base.TriggerSelf ();
		
		_lightSource.Enable ();
		LightSystem.instance.EnableLight (_lightSource);

	}

	void OnDrawGizmos()
	{
		if (_lightSource != null) {
			Gizmos.color = Color.yellow;
		} else {
			Gizmos.color = Color.magenta;
		}
		
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
