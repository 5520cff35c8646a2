/*
 * Plays a random clip from _clips after a wait of _cryEvery plus up to _cryEveryRandom seconds,
 * which is 6 to 13 s with the defaults, then draws a new wait.
 */
using UnityEngine;

public class Crying : MonoBehaviour {

	private AudioSource _as;

	private float _timer = 0;



	[SerializeField]
	private AudioClip[] _clips;

	[SerializeField]
	private float _cryEvery = 6;
	[SerializeField]
	private float _cryEveryRandom = 7;
	private float _timerValue;


	void Start () {
		_as = GetComponent<AudioSource>();
		_timer = 0;
		_timerValue = _cryEvery + Random.Range(0, _cryEveryRandom);
	}
	
	// Update is called once per frame
	void Update () {
	
		// The timer counts up to the drawn interval, and Cry resets it and draws the next one.
		if(_timer < _timerValue){
			_timer += Time.deltaTime;
		}
		else{
			Cry();
		}

	}

	void Cry(){
		_timer = 0;
		_timerValue = _cryEvery + Random.Range(0, _cryEveryRandom);
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
		_as.clip = _clips[Random.Range(0, _clips.Length)];
		_as.Play();
	}
}
