/*
 * Plays the "Action" animation when triggered. The public Bark method plays this object's
 * AudioSource.
 */
using UnityEngine;

public class TriggerCrow : Trigger {

	Animator _anim;
	AudioSource _as;
	void Start()
	{
		_anim = GetComponent<Animator> ();
		_as = GetComponent<AudioSource> ();
	}


	public override void TriggerSelf ()
	{
		base.TriggerSelf ();

		_anim.Play ("Action");
	}

	public void Bark()
	{
		_as.Play ();
	}
}
