/*
 * On entry, shows the linked FakeHDR mesh, halts its fades, and blends both its shared material
 * color and a LightSource's color toward _targetCol.
 */
using UnityEngine;
using System.Collections;

public class TriggerHDRColor : MonoBehaviour {

	[SerializeField]
	FakeHDR _hdr;

	[SerializeField]
	Color _targetCol;
	[SerializeField]
	LightSource _lightSource;
	void OnTriggerEnter()
	{
		_hdr.GetComponent<MeshRenderer> ().enabled = true;
		// Stopping FakeHDR's coroutines keeps a running fade-out from hiding the mesh or
		// overwriting its alpha during the blend.
		_hdr.StopAllCoroutines ();
		StartCoroutine (LerpToColor ());
	}


	IEnumerator LerpToColor()
	{
		
		Material rend = _hdr.GetComponent<MeshRenderer> ().sharedMaterial;
		Color startCol = rend.color;

		float t = 0f;
		while(t < 1f)
		{
			rend.color = Color.Lerp (startCol, _targetCol, t);
			// "_Alpha" follows the blended color's alpha, so the target color's transparency
			// carries over.
			rend.SetFloat ("_Alpha", rend.color.a);
			_lightSource.color = Color.Lerp (startCol, _targetCol, t);
			yield return new WaitForEndOfFrame ();
			// t grows by 0.01 per frame, so the blend lasts 100 frames, about 1.7 s at 60 fps.
			t += 0.01f;
		}

		rend.color = _targetCol;
		_lightSource.color = _targetCol;
	}


	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
