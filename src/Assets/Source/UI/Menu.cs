using UnityEngine;

public class Menu : MonoBehaviour {
    private LayerMask _layerMask;
    private RayButton _selected;

	void Start() {
		_layerMask = LayerMask.GetMask("RayLayer");
	}
	
	void Update() {
		Ray _ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
		RaycastHit hit;
	    Physics.Raycast(_ray, out hit, 10f, _layerMask);
	    if (hit.transform != null) {
		    RayButton _rb = hit.transform.GetComponent<RayButton>();
		    if (_rb) {
			    if (_selected != _rb) {
				    if(_selected != null)
					    _selected.Deselect();
				    _selected = _rb;
				    _selected.Select();
			    }

			    if (Input.GetMouseButtonDown(0)) {
				    _rb.Pressed();
			    }
		    }
		    else {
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
