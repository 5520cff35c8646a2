/*
 * Replays the attached AudioSource again and again with random gaps of 1 to 3 seconds.
 */
using UnityEngine;

public class RandomizedAS : MonoBehaviour {

	private float _nextTime;
	private float _time;
	private AudioSource _as;

	private float _minTimer = 1;
	private float _randTimer = 2;


	void Start () {
		_nextTime = _minTimer + Random.Range(0, _randTimer);
		_as = GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {

		// On the frame that plays, the timer resets without adding deltaTime, so that frame's time
		// is not counted toward the next gap.
		if(_time > _nextTime){
			_time = 0;
			_nextTime =  _minTimer + Random.Range(0, _randTimer);
			_as.Play();
		}
		else{
		_time += Time.deltaTime;
		}
	}
}
