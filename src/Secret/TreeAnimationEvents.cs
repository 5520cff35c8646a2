/*
 * Plays a start clip and a drop clip through one AudioSource when StartDropping and Drop are
 * called. The source is taken from this object or, if it has none, from a parent.
 */
using UnityEngine;

public class TreeAnimationEvents : MonoBehaviour {

	private AudioSource _as;
	
	 [SerializeField]
	 private AudioClip _clipStart;
	 [SerializeField]
	 private AudioClip _clipDrop;


	void Start () {
		_as = GetComponent<AudioSource>();
		if(_as == null){
			_as = transform.GetComponentInParent<AudioSource>();
		}
	}
	
	public void StartDropping(){
		// Because both clips share one source, a Drop call cuts off the start clip if it is still
		// playing.
		_as.clip = _clipStart;
		_as.Play();	 
	}

	public void Drop(){
		_as.clip = _clipDrop;
		_as.Play();	 
	}
}
