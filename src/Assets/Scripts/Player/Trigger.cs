/*
 * Base for objects that react to TriggerSelf; its own TriggerSelf and gizmo do nothing.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {












	public virtual void TriggerSelf() {



	}



	void OnDrawGizmos(){
	}
}
