/*
 * Plays ambient clips from random places: each time its timer comes due, it moves to a random
 * point within _radius of its start position and plays a random clip from _clips. With _fixedY the
 * point stays at the start height.
 */
using UnityEngine;

public class MovingSound : MonoBehaviour {
	[SerializeField] private AudioClip[] _clips;
	
	[SerializeField] private float _radius = 20;
	[SerializeField] private float _fixedTime = 15;
	[SerializeField] private float _randomTime = 10;
	private float _timer;
	private float _nextTime;
	private AudioSource _as;
	[SerializeField] private bool _fixedY;
	private Vector3 _basePosition;
	
	void Start() {
		_basePosition = transform.position;
		// _nextTime starts at 0, so with the defaults the first sound plays once Time.time reaches
		// 15–25 s. Later times add to _nextTime, not to Time.time.
		_nextTime += _fixedTime + Random.Range(0,_randomTime);
		_as = GetComponent<AudioSource>();
	}
	
	void Update() {
		if (Time.time > _nextTime) {
			Vector3 offset = Random.insideUnitSphere * _radius;
			if (_fixedY) {
				offset.y = 0;
			}

			transform.position = _basePosition + offset;
			_nextTime += _fixedTime + Random.Range(0,_randomTime);
			_as.clip = _clips[Random.Range(0, _clips.Length)];
			_as.Play();
		}
	}
}
