/*
 * Plays the next clip in _clips on each trigger. _index starts at -1, so the first call uses
 * _clips[0], and each trigger needs its own clip.
 */
using UnityEngine;

public class TriggerTrainHonk : Trigger {

	AudioSource _as;
	[SerializeField]
	AudioClip[] _clips;

	int _index = -1;
	void Start()
	{
		_as = GetComponent<AudioSource> ();
	}

	public override void TriggerSelf ()
	{
		base.TriggerSelf ();

		_index++;
		_as.clip = _clips [_index];
		_as.Play ();
	}
}
