/*
 * Disables the assigned LightSource on entry, without calling LightSystem.
 */
using UnityEngine;

public class TriggerLightDisable : Trigger {


	[SerializeField]
	LightSource _lightSource;

	public void OnTriggerEnter()
	{
		_lightSource.Disable ();
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow + Color.red;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
