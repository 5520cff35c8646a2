/*
 * A trigger zone whose _number picks the weather step run on entry. The value -1 starts the rain
 * audio, 0 parents the rain to the cart, 1 stops the drops, 2 restarts them, and 3 ends the rain
 * and shows stars. Every entry calls TriggerSelf first.
 */
using UnityEngine;

public class TriggerRain : Trigger {

	[SerializeField]
	private Transform _rain;

	[SerializeField]
	private ParticleSystem _starsPart;

	private ParticleSystem _rainPart;
	private ParticleSystem _rainDropsPart;

	[SerializeField]
	private int _number;

	void Start () {
	
		_starsPart.Stop();
		_rainPart = _rain.GetComponent<ParticleSystem>();
		// The drop particles come from the first child of _rain.
		_rainDropsPart = _rain.GetChild(0).GetComponent<ParticleSystem>();
	
	}

	public void OnTriggerEnter(){
		TriggerSelf();

		if(_number == -1){
			_rain.GetComponent<AudioSource>().Play();
		}

		if(_number == 0){

			// Parenting to the cart makes the rain travel along with the ride.
			_rain.transform.SetParent(GameManager.instance.cartTransform);
		}

		//rain
		if(_number == 1){
			_rainDropsPart.Stop();
	}

		if(_number == 2){
			_rainDropsPart.Play();
		}

		if(_number == 3){
			_rainDropsPart.Stop();
			_rainPart.Stop();
			_starsPart.Play();
			_rain.GetComponent<AudioSource>().Stop();
		}
	}

	void OnDrawGizmos(){

		Gizmos.color = new Color(100, 100, 200);
		Gizmos.DrawCube(transform.position, Vector3.one);
	}
}
