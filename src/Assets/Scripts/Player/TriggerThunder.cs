using UnityEngine;
using System.Collections;

public class TriggerThunder : Trigger {

	float _baseAmbient;
	[SerializeField]
	AudioClip[] _clipsThunder;

	[SerializeField]
	float _lightAmbient = 4f;
	AudioSource _as;
	void Start()
	{
		_baseAmbient = LightSystem.instance.ambient;
		_as = GetComponent<AudioSource> ();
	}


	public override void TriggerSelf ()
	{
		StartCoroutine (Light (true));
	}


	IEnumerator Light(bool up)
	{

		_as.Play ();

		float _startCol = LightSystem.instance.ambient;
		float _targetCol = _lightAmbient;
		if (!up) 
		{
			_targetCol = _baseAmbient;
		}

		float t = 0f;
		while(t < 1f)
		{
			LightSystem.instance.ambient = Mathf.Lerp(_startCol, _targetCol, t);
			yield return new WaitForEndOfFrame ();
			t += 0.1f;
		}

		LightSystem.instance.ambient = _targetCol;

		if (up) 
		{
			StartCoroutine (Light (false));

		}


		_as.clip = _clipsThunder [1];
	}
}
