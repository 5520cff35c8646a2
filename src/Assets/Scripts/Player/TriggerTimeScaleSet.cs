/*
 * Smoothly moves GameManager's gameTimeScale to _timeScale when entered or triggered. Once the
 * target reached is 1, it resets the whiteboard.
 */
using UnityEngine;
using System.Collections;

public class TriggerTimeScaleSet : Trigger
{

	[SerializeField]
	float _timeScale = 1f;

	void OnTriggerEnter()
	{
		TriggerSelf ();
	}


	IEnumerator SmoothTransitionTo()
	{
		GameManager gm = GameManager.instance;
		float _startScale = gm.gameTimeScale;
		float _targetScale = _timeScale;

		float t = 0f;
		while(t < 1f)
		{
			gm.gameTimeScale = Mathf.Lerp (_startScale, _targetScale, t);
			yield return new WaitForSeconds (0.01f);
			// 50 steps of 0.02, each after a 0.01 s wait, so the transition lasts at least half a
			// second.
			t += 0.02f;
		}

		gm.gameTimeScale = _targetScale;

		// The exact comparison holds because the final value is assigned straight from
		// _targetScale.
		if (_targetScale == 1f) {
			GameManager.instance.ResetWhiteBoard ();
		}
	}

	public override void TriggerSelf ()
	{
		StartCoroutine (SmoothTransitionTo ());
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawCube (this.transform.position, Vector3.one);
	}
}
