/*
 * Gives each pumpkin audio source its own method so each can be started separately; _pumpkins
 * needs at least seven entries for Play6 to work.
 */
using UnityEngine;

public class Pumpkins : MonoBehaviour {

	[SerializeField]
	private AudioSource[] _pumpkins;

	void Start () {
	}

	public void Play0(){
		_pumpkins[0].Play();
	}
	public void Play1(){
		_pumpkins[1].Play();
	}
	public void Play2(){
		_pumpkins[2].Play();
	}
	public void Play3(){
		_pumpkins[3].Play();
	}
	public void Play4(){
		_pumpkins[4].Play();
	}
	public void Play5(){
		_pumpkins[5].Play();
	}
	public void Play6(){
		_pumpkins[6].Play();
	}

}
