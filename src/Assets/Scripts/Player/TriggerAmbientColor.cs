/*
 * Raises LightSystem's ambient value from its current level to 5000 whenever something enters this
 * collider.
 */
using UnityEngine;
using System.Collections;

public class TriggerAmbientColor : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	
	}

	void OnTriggerEnter()
	{
		StartCoroutine(GoWhite());
	}


	IEnumerator GoWhite()
	{
		LightSystem ls = LightSystem.instance;
		float startAmbient = ls.ambient;
		float targetAmbient = 5000f;

		float t = 0f;
		while(t < 1f)
		{
			ls.ambient = Mathf.Lerp (startAmbient, targetAmbient, t);
			yield return new WaitForEndOfFrame ();
			// t grows by 0.25 per second, so the ramp takes about four seconds. Each entry starts
			// another coroutine that also writes ambient.
			t += 0.25f * Time.deltaTime;
		}

		ls.ambient = targetAmbient;
	}

}
