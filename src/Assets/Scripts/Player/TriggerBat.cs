using UnityEngine;

/// <summary>
/// Sends a bat toward a target point. A trigger sets the animator's "active" flag, and two seconds
/// later Move starts looping audio and sets _move. From then on, Update pushes the object along
/// _direction with rising speed and destroys it three seconds after it started moving.
/// </summary>
public class TriggerBat : Trigger {

	Animator _anim;


	[SerializeField]
	Transform _target;

	/// <summary>
	/// Starts at zero and grows by _acc per second until it reaches _targetSpeed.
	/// </summary>
	float _speed;
	Vector3 _direction;

	bool _move; 

	float _innerTimer;

	AudioSource _as;

	[SerializeField]
	float _targetSpeed = 10f;

	[SerializeField]
	float _acc = 0.5f;

	[SerializeField]
	AudioClip _flying;

	[SerializeField]
	bool _flap;



	void Start()
	{
		_as = GetComponentInChildren<AudioSource> ();
		_anim = GetComponent<Animator> ();
		if (_target == null) {
			_target = transform.FindChild ("direction");
		}

		// The direction is not normalized, so distance scales the speed: with a target 2 units
		// away and _speed at 10, the bat covers 20 units per second.
		_direction = _target.position - transform.position;
	}

	public override void TriggerSelf ()
	{
		base.TriggerSelf ();

		_anim.SetBool ("active", true);

		Invoke ("Move", 2f);
	}


	void Update()
	{
		if (_move) 
		{
			transform.position += _direction * _speed * Time.deltaTime;
			if (_speed < _targetSpeed) 
			{
				_speed += _acc * Time.deltaTime;
			}

			_innerTimer += Time.deltaTime;
			if (_innerTimer > 3f) {
				Destroy (gameObject);
			}
		}
	}


	void Move()
	{
		_move = true;

		_as.pitch += Random.Range(-0.02f, 0.02f);

		if (_flap) 
		{
			_as.clip = _flying;
			_as.volume = 1f;
			_as.minDistance = 3f;
		}

		_as.loop = true;

		_as.Play ();
	}
}
