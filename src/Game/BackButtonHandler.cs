using UnityEngine;

public class BackButtonHandler : MonoBehaviour {

	// the menu that is open, null once it has closed
	public GameObject existingMenu {
		get { return GameManager.instance.activeMenu; }
	}

	/**
	 * The back button (Escape on the phone) opens and closes the pause menu
	 */
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			GameManager.instance.TogglePause();
		}
	}
}
