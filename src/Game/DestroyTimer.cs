using UnityEngine;

public class DestroyTimer : MonoBehaviour {

	[SerializeField]
	private float _timer = 3;
	
	// Update is called once per frame
	void Update () {
		// Counts down in scaled time, then destroys the whole GameObject.
		_timer -= Time.deltaTime;
		if(_timer < 0){
			Destroy(gameObject);
		}
	}
}
