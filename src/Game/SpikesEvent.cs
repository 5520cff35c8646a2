/*
 * Keeps a dust particle system stopped until HitGround plays it.
 */
using UnityEngine;

public class SpikesEvent : MonoBehaviour {

	[SerializeField]
	private ParticleSystem _dust;

	// Use this for initialization
	void Start () {
		_dust.Stop();
	}
	
	public void HitGround(){
		_dust.Play();
	}
}
