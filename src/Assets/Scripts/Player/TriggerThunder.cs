/*
 * Each trigger flashes the ambient light with a thunder sound. Light(true) plays the source and
 * lerps ambient up to _lightAmbient. It then starts Light(false), which plays again and lerps back
 * to the ambient value captured in Start.
 */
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

		float startAmbient = LightSystem.instance.ambient;
		float targetAmbient = _lightAmbient;
		if (!up) 
		{
			targetAmbient = _baseAmbient;
		}

		float t = 0f;
		while(t < 1f)
		{
			LightSystem.instance.ambient = Mathf.Lerp(startAmbient, targetAmbient, t);
			yield return new WaitForEndOfFrame ();
			// t steps 0.1 per frame, so each ramp lasts ten frames whatever the frame time.
			t += 0.1f;
		}

		LightSystem.instance.ambient = targetAmbient;

		if (up) 
		{
			StartCoroutine (Light (false));

		}


		// After every pass the clip becomes the second entry, so _clipsThunder needs at least two
		// clips, and later sounds use that one.
		_as.clip = _clipsThunder [1];
	}
}
