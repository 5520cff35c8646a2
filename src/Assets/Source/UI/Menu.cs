/*
 * Handles gaze selection for RayButtons. Each frame it casts a ray 10 units along the main
 * camera's view against RayLayer, moves the highlight to the button it hits and presses that
 * button on a left click.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
    private LayerMask _layerMask;
    private RayButton _selected;

	void Start() {
		_layerMask = LayerMask.GetMask("RayLayer");
	}
	
	void Update() {
		Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
		RaycastHit hit;
	    Physics.Raycast(ray, out hit, 10f, _layerMask);
	    if (hit.transform != null) {
		    RayButton rayButton = hit.transform.GetComponent<RayButton>();
		    if (rayButton) {
			    if (_selected != rayButton) {
				    if(_selected != null)
					    _selected.Deselect();
				    _selected = rayButton;
				    _selected.Select();
			    }

			    if (Input.GetMouseButtonDown(0)) {
				    rayButton.Pressed();
			    }
		    }
		    else {
			    // Hitting an object that is not a button, or hitting nothing, clears the
			    // highlight.
			    if(_selected != null)
				    _selected.Deselect();
			    _selected = null;
		    }
	    }
	    else {
		    if(_selected != null)
			    _selected.Deselect();
		    _selected = null;
	    }

	}
}
