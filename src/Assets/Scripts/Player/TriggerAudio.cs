/*
 * Each trigger starts the AudioSource if it is silent and stops it if it is playing.
 */
using UnityEngine;

public class TriggerAudio : Trigger {

	AudioSource _as;
	void Start() 
	{
		_as = GetComponent<AudioSource> ();
	}


	public override void TriggerSelf ()
	{
		base.TriggerSelf ();

		if (!_as.isPlaying) 
		{
			_as.Play ();
		} else 
		{
			_as.Stop ();
		}
	}
}
