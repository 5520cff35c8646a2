/*
 * When a collider enters this trigger, asks the shared LightSystem to fix the assigned light
 * source; a grey cube marks the spot in the editor.
 */
using UnityEngine;

public class TriggerLightFix : Trigger {

	[SerializeField]
	private LightSource _lightSourceToFix;

	void OnTriggerEnter(){
		LightSystem.instance.FixLight(_lightSourceToFix);
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.gray;
		Gizmos.DrawCube(transform.position, Vector3.one);
	}
}
