/*
 * Intro button that shows the shared tap-to-start prompt 2.1 units below itself while gazed at.
 * When pressed it calls LoadGame on the prompt and records its mode in GMode. Its Start does not
 * call base.Start, and these overrides never use the base sprite renderer.
 */
using UnityEngine;

public class RayButtonsIntro : RayButton {
	[SerializeField] private IntroTapToStart _tapToStart;
	private MeshRenderer _tapRenderer;
	private Transform _tapTransform;
	[SerializeField] private GameMode.Mode _mode;

    private void Start() {
	    _tapRenderer = _tapToStart.GetComponent<MeshRenderer>();
	    _tapTransform = _tapToStart.transform;
	}

	public override void Select() {
		_tapRenderer.enabled = true;
		_tapTransform.position = transform.position - Vector3.up * 2.1f;
	}
	
	public override void Deselect() {
	    _tapRenderer.enabled = false;
	}
	
    public override void Pressed() {
        base.Pressed();
        _tapToStart.LoadGame();
        GMode.instance.gmode = _mode;
    }
}
