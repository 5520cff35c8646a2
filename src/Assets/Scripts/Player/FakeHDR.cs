/*
 * Fades a mesh in and out by driving the "_Alpha" float on its shared material, switching
 * direction on each TriggerSelf call. Start resets the material to opaque white. Each trigger
 * stops any running fade and starts the opposite one. Because the material is shared, every
 * renderer using it changes along with this one.
 */
using UnityEngine;
using System.Collections;

public class FakeHDR : Trigger {

	/// <summary>
	/// Each fade flips this flag as its first step, so a second trigger during a fade reverses it
	/// at once.
	/// </summary>
	bool _active = true;
	void Start() 
	{
		Material m = GetComponent<MeshRenderer> ().sharedMaterial;
		m.SetFloat ("_Alpha", 1f);
		m.color = Color.white;
	}

	public override void TriggerSelf ()
	{
		if (_active) {
			StopAllCoroutines ();
			StartCoroutine (FadeOut ());
		} else {
			StopAllCoroutines ();
			StartCoroutine (FadeIn ());
		}
	}

	IEnumerator FadeOut()
	{
		_active = false;
		Material mat = GetComponent<MeshRenderer> ().sharedMaterial;

		float t = 0f;
		while (t < 1f) 
		{
			mat.SetFloat ("_Alpha", 1 - t);
			yield return new WaitForEndOfFrame ();
			// t grows by deltaTime, so the fade-out lasts about one second of game time.
			t += 1f * Time.deltaTime;
		}

		GetComponent<MeshRenderer> ().enabled = false;

		// The shared material is left opaque while this renderer stays hidden.
		mat.SetFloat ("_Alpha", 1f);
	}

	IEnumerator FadeIn()
	{
		_active = true;
		Debug.Log ("FADEIN");
		Material mat = GetComponent<MeshRenderer> ().sharedMaterial;

		mat.SetFloat ("_Alpha", 0f);
		GetComponent<MeshRenderer> ().enabled = true;

		float t = 0f;
		while (t < 1f) 
		{
			mat.SetFloat ("_Alpha", t);
			yield return new WaitForSeconds (0.01f);
			// 25 steps of 0.04, each after a 0.01 s wait, so the fade-in takes at least a quarter
			// second.
			t += (1f / 25f);
		}

		mat.SetFloat ("_Alpha", 1f);
	}
}
