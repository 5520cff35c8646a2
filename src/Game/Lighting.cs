/*
 * Simulates lightning by flashing the shared LightSystem ambient up to _lightedColor and back to
 * the level read at start. Each strike also plays a random thunder clip from a random nearby spot.
 * The first strike comes after 8 seconds, and later ones every _time plus up to _randomTime
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Lighting : MonoBehaviour {

	[SerializeField]
	private float _lightedColor;
	private float _baseAmbient;
	
	[SerializeField]
	private AudioClip[] _thunders;
	[SerializeField]
	private AudioSource _thunderAs;
	private Vector3 _thunderBasePos;

	[SerializeField]
	private float _time = 5;
	[SerializeField]
	private float _randomTime = 10;

	private float _timer = 8; 

	void Start () {
		_baseAmbient = LightSystem.instance.ambient;
		_thunderBasePos = _thunderAs.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		_timer -= Time.deltaTime;
		if(_timer < 0){
			_timer = _time + Random.Range(0, _randomTime);

			StartCoroutine(Light(true));
			_thunderAs.clip = _thunders[Random.Range(0, _thunders.Length)];
			Vector3 dif = Random.insideUnitSphere;
			dif.y = 0;
			// The offset is horizontal only and lies up to 30 units from the thunder source's
			// starting position.
			_thunderAs.transform.position = _thunderBasePos + dif*30;
			_thunderAs.Play();
		}
	}

	IEnumerator Light(bool up){

		float startAmbient = LightSystem.instance.ambient;
		float targetAmbient = _lightedColor;
		if(!up){
			targetAmbient = _baseAmbient;
		}

		float t = 0;
		// t grows by 0.1 per frame, so each half of the flash lasts about ten frames whatever the
		// frame rate. Reaching the peak starts the fade back down.
		while(t < 1){
			LightSystem.instance.ambient = Mathf.Lerp(startAmbient, targetAmbient, t);
			yield return new WaitForEndOfFrame();
			t += 0.1f;

		}

		LightSystem.instance.ambient = targetAmbient;

		if(up){
			StartCoroutine(Light(false));
		}

	}
}
