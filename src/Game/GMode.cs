/*
 * Keeps the chosen mode in an object that survives scene loads; a later copy destroys itself, so
 * the first instance stays.
 */
using UnityEngine;

public class GMode : MonoBehaviour {

	public static GMode instance;

	public GameMode.Mode gmode;
	
	void Start(){
		DontDestroyOnLoad(gameObject);
		if(instance == null){
			instance = this;
		}
		else{
			Destroy(gameObject);
		}
	}
}
