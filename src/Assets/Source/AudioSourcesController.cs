/*
 * Pauses, resumes and stops a set of sound-effect sources plus a separate train horn, so pause and
 * the ending sequence can silence in-game effects while music is handled elsewhere.
 */
using UnityEngine;

public class AudioSourcesController : MonoBehaviour {

    [SerializeField] private AudioSource[] _sfx;
    [SerializeField] private AudioSource _trainHorn;

	// Use this for initialization
	void Start () {
	    
	}

	public void PauseAll() {
	    for (int i = 0; i < _sfx.Length; i++)
	    {
	        if(_sfx[i] != null && _sfx[i].isPlaying)
	            _sfx[i].Pause();
	    }
	    if(_trainHorn.isPlaying)
	        _trainHorn.Pause();
	}

	public void UnPauseAll() {
	    for (int i = 0; i < _sfx.Length; i++)
	    {
	        if (_sfx[i] != null)
	        {
	            _sfx[i].UnPause();
	        }
	    }
	    _trainHorn.UnPause();
	}

	public void StopAll() {
		for ( int i = 0; i < _sfx.Length; i++) {
		    if (_sfx[i] != null)
		    {
		        // Destroy removes the AudioSource components themselves, so afterwards those
		        // entries compare equal to null and PauseAll and UnPauseAll skip them.
		        Destroy(_sfx[i]);
		    }
		}
	}

	public void SetPitch(float pitch) {
	}
}
