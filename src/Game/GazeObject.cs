/*
 * A trigger that, once fired, shows a sprite that faces the camera and fills up while the camera's
 * forward ray hits this object. Only frames with a hit advance the timer, so looking away pauses
 * progress without resetting it. When the timer reaches _targetTime, every _triggerComplete entry
 * fires, a completion effect spawns and the object destroys itself. FailTheTriggers instead fires
 * _triggerFail and destroys the object.
 */
using UnityEngine;

public class GazeObject : Trigger {

	private bool _gazing;
	[SerializeField]
	private LayerMask _layerMask;

	 [SerializeField]
	private float _targetTime = 1;
	private float _timer;

	[SerializeField]
	private Trigger[] _triggerComplete;

	[SerializeField]
	private Trigger[] _triggerFail;

	[SerializeField]
	private Sprite[] _frames;

	private SpriteRenderer _spriteRenderer;

	[SerializeField]
	private GameObject _circleComplete;

	void Start(){
		_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		_spriteRenderer.enabled = false;
	}

	public override void TriggerSelf(){
		Instantiate(_circleComplete, transform.position, transform.rotation);
		EnableGaze();
	}

	public void EnableGaze(){
		_gazing = true;
		_spriteRenderer.enabled = true;
		Debug.Log("Enabled Gaze");
	}
	
	void Update () {
	
		if(_gazing){
			transform.LookAt(Camera.main.transform.position);
			float a = Vector3.Distance(Camera.main.transform.position, transform.position);
			// The scale grows with distance, reaching 1 at 20 units, so the sprite keeps about the
			// same size on screen.
			a = a / 20;
			_spriteRenderer.transform.localScale = new Vector3(a, a, a);
			
			Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
			RaycastHit hit;
			// The ray tests only colliders in _layerMask within 100 units, and progress counts
			// only when the collider hit sits on this exact transform.
			if(Physics.Raycast(ray, out hit, 100, _layerMask) ){
				if( hit.transform != null && hit.transform == transform){
				UpdateTimer();
				}
			}

		}

	}

	void UpdateTimer(){

			if(_timer < _targetTime){
				// Progress runs five times faster than real time: with _targetTime 1, the gaze
				// completes after 0.2 s of hits.
				_timer += Time.deltaTime*5;
			}
			else{
				_timer = _targetTime;
			}
			// Maps progress to a frame: with 5 frames at half progress, 0.5 * 4 = 2; the clamp
			// keeps the index inside the array.
			int index = (int)((_timer / _targetTime) * (_frames.Length-1));
			index = Mathf.Clamp(index, 0, _frames.Length-1);
			_spriteRenderer.sprite = _frames[index];
			Debug.Log((int)((_timer / _targetTime) * _frames.Length));

			if(_timer >= _targetTime){

				for(int i = 0; i < _triggerComplete.Length; i++){
					_triggerComplete[i].TriggerSelf();
				}
				Debug.Log("Done GAZING");
				Instantiate(_circleComplete, transform.position, transform.rotation);

				Destroy(gameObject);
			}
	}

	public void FailTheTriggers(){
		if(_triggerFail.Length > 0){
			for(int i = 0; i < _triggerFail.Length; i++){
				_triggerFail[i].TriggerSelf();
			}
		}
		Destroy(gameObject);
	}



}
