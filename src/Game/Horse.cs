/*
 * Plays a horse sound and a jump sound through two separate audio sources so they can overlap. The
 * jump source is added at start and takes its settings from the first AudioSource found on this
 * object or its children.
 */
using UnityEngine;

public class Horse : MonoBehaviour {

	private AudioSource _asHorse;
	private AudioSource _asJump;


	[SerializeField]
	private AudioClip _clipJump;
	[SerializeField]
	private AudioClip _clipHorse;


	void Start () {
		_asHorse = GetComponentInChildren<AudioSource>();
		// The added source copies spatial blend, minimum distance and mixer group, so the jump
		// mixes the same way as the horse sound.
		_asJump = gameObject.AddComponent<AudioSource>();
		//copy data
		_asJump.playOnAwake = false;
		_asJump.spatialBlend = _asHorse.spatialBlend;
		_asJump.minDistance = _asHorse.minDistance;
		_asJump.outputAudioMixerGroup = _asHorse.outputAudioMixerGroup;
		_asJump.clip = _clipJump;
		_asHorse.clip = _clipHorse;
	}
	
	public void JumpSound () {
		_asJump.Play();
	}

	public void HorseSound(){
		_asHorse.Play();
	}

	public void DestroySelf(){
		Destroy(gameObject);
	}


}
