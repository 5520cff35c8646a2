/*
 * Drives a ride by setting the playback speed of this object's Animator and of a second train
 * Animator. Both start frozen at speed 0, and the first left click starts motion. After that, an
 * open back-button menu pauses both, and a press held longer than half a second plays them at six
 * times normal speed. Callers step through the serialized triggers in order with TriggerSomething
 * and switch track pieces on or off with EnableTrackPart and DisableTrackPart.
 */
using UnityEngine;

public class CartController : MonoBehaviour {

	private Animator _anim;
	[SerializeField]
	private Animator _trainAnim;
	private Transform _cartTransform;

	public float targetSpeed;

	private bool _move;
	private float _startTime;

	[SerializeField]
	private Trigger[] _triggers; 


	[SerializeField]
	private BackButtonHandler _bbh;

	/// <summary>
	/// Index of the next entry in _triggers that TriggerSomething fires; it only ever increases.
	/// </summary>
	private int _triggerIndex;
	private Rect _debugRect;

	private bool _holdin;
	private float _holdStartTime;
	private float _lerpValue;
	private float _minSpeed = 0.1f;
	public float baseSpeed = 0.3f;

	private bool _stop;

	
	/**
	 * Use this for initialization
	 */
	void Start () {

		Cursor.visible = false;

		Fadebox.instance.GoWhite();


		_anim = GetComponent<Animator>();
		// Both animators stay frozen until the first click sets _move in Update.
		_anim.speed = 0;
		_trainAnim.speed = 0;

		_cartTransform = Camera.main.transform.parent;

		RenderSettings.ambientIntensity = 20;

		// The serialized _bbh value is replaced by the handler on the scene object named
		// BackButton, so that object must exist when Start runs.
		_bbh = GameObject.Find("BackButton").GetComponent<BackButtonHandler>();

		DebugInit();
	}

	void DebugInit(){
		int w = Screen.width, h = Screen.height;
		_debugRect = new Rect(10, 10, w / 10, h/ 10);
	}
	
	/**
	 * Update is called once per frame
	 */
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			if(!_move){
				_move = true;
				_startTime = Time.time;
			}
			else{
				_stop = !_stop;
			}
		}

		
		//change on keypress (Debug)
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			baseSpeed += 0.05f;
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			baseSpeed -= 0.05f;
		}
		
		// The menu state decides _stop every frame: an open menu pauses the ride, and a closed one
		// lets it run.
		if(_bbh.existingMenu == null ){
			_stop = false;
		}
		else{
			_stop = true;
		}
		


		//handle holding mouse button for faster speed

		if(Input.GetMouseButtonDown(0)){
			_holdStartTime = Time.time;
		}
		// A press lasting over 0.5 s switches to fast playback; on release the start time becomes
		// float.MaxValue, which keeps this test false until the next press.
		if(Time.time - _holdStartTime > 0.5f){
			_holdin = true;
		}
		if(Input.GetMouseButtonUp(0)){
			_holdin = false;
			_holdStartTime = float.MaxValue;
		}

		if(_move){
			
			if(!_stop){
				if(_holdin){
					// Holding plays both the cart and train animations at six times normal speed.
					_anim.speed = 6;
					_trainAnim.speed = 6;
				}
				else{
					_anim.speed = 1.0f;
					_trainAnim.speed = 1.0f;
				}
			}
			else{
				_anim.speed = 0;
				_trainAnim.speed = 0;
			}

		}
	}

	void PhysMovement(){
			if(!_stop){
				_lerpValue = 0.5f - _cartTransform.forward.y/2;
				targetSpeed = Mathf.Lerp(baseSpeed/2, baseSpeed*2, _lerpValue);

				if(_anim.speed < targetSpeed){
					_anim.speed += Time.deltaTime/10;
				}
				if(_anim.speed > targetSpeed){
					_anim.speed -= Time.deltaTime/25;
				}
			}
			else{
			_anim.speed = 0;

			}
	}

	public void TriggerSomething(){
		// Each call fires the next trigger in array order, so the number of calls must not exceed
		// _triggers.Length.
		_triggers[_triggerIndex].TriggerSelf();
		_triggerIndex++;
	}

	public void EnableTrackPart(Transform t){
		t.gameObject.SetActive(true);
	}

	public void DisableTrackPart(Transform t){
		t.gameObject.SetActive(false);
	}
}
