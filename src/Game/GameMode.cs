/*
 * Reads the mode stored on GMode.instance at start and deactivates the objects that belong to the
 * other mode. GMode.instance must already be set when this Start runs, and any value other than
 * modeOne counts as mode two.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {

	[SerializeField]
	private GameObject[] _mode1Objects;
	[SerializeField]
	private GameObject[] _mode2Objects;
	
	public Mode _gameMode;
	
	void Start () {
		_gameMode = GMode.instance.gmode;
		if(_gameMode == Mode.modeOne){
		for(int i = 0; i < _mode2Objects.Length; i++){
			_mode2Objects[i].SetActive(false);
		}
		}
		else{
		for(int i = 0; i < _mode1Objects.Length; i++){
			_mode1Objects[i].SetActive(false);
		}
		}
	}

	public enum Mode{
		modeOne,
		modeTwo
	}

}
