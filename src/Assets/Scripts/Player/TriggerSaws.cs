/*
 * The first trigger plays the "Unsafe" animation, and every later trigger plays "Safe".
 */
using UnityEngine;

public class TriggerSaws : Trigger {


	Animator _anim;
	bool _first;
	void Start()
	{
		_anim = GetComponent<Animator> ();
	}

	public override void TriggerSelf ()
	{
		base.TriggerSelf ();
		if (!_first) 
		{
			_anim.Play ("Unsafe");
			_first = true;
		} else {
			_anim.Play("Safe");
		}

	}

}
