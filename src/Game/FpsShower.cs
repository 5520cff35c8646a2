/*
 * Writes an approximate frame rate into a TextMesh about once per second of game time.
 */
using UnityEngine;

public class FpsShower : MonoBehaviour {

	private TextMesh _textMesh;

	private float _timer;

	private float _targetTime = 1;

	void Start () {
		_textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {

		if(Time.time > _targetTime){
		// Only the last frame's duration is used, so a deltaTime of 0.02 at timeScale 1 shows 50.
		float f = (1.0f / Time.deltaTime)*Time.timeScale;
		_textMesh.text = ((int)f).ToString();
		_targetTime++;
		}
	}
}
