/*
 * Each Spark call plays a sound and a particle burst that stops one second later. Once Stop runs
 * after at least two sparks, the animator's end flag is set.
 */
using UnityEngine;

public class ZombieIntroSide : MonoBehaviour {

	private AudioSource _as;
	private ParticleSystem _ps;
	private Animator _anim;

	private int _timesSparked;

	// Use this for initialization
	void Start () {
		_anim = GetComponent<Animator>();
		_ps = GetComponentInChildren<ParticleSystem>();
		// The audio source must sit on the same object as the first child particle system.
		_as = _ps.transform.GetComponent<AudioSource>();
		_ps.Stop();
	}

	public void Spark(){
		_as.Play();
		_ps.Play();
		Invoke("Stop", 1);
		_timesSparked++;

	}

	public void Stop(){
		_ps.Stop();
		if(_timesSparked >= 2){
			_anim.SetBool("end", true);
		}
	}
}
