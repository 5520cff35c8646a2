/*
 * Spawns a particle prefab at a marker as a child of this object, and later detaches it and stops
 * emission. Detaching lets the existing particles finish where they are instead of following this
 * object.
 */
using UnityEngine;

public class Sparkles : MonoBehaviour {

	[SerializeField]
	private GameObject _sparklesPlace;
	[SerializeField]
	private GameObject _sparklesPrefab;

	private GameObject _sparks;

	void Start () {
	}

	public void EnableSparkles(){
		_sparks = Instantiate(_sparklesPrefab, _sparklesPlace.transform.position, _sparklesPlace.transform.rotation);
		_sparks.transform.SetParent(transform);
	}


	public void DisableSparkles(){
		if(_sparks != null){
			// Only the most recently spawned instance is tracked, so earlier spawns are not
			// stopped here.
			_sparks.transform.SetParent(null);
			ParticleSystem p = _sparks.GetComponent<ParticleSystem>();
			if(p != null){
				p.Stop();
			}
		}

	}
		



}
