/*
 * Pause-menu button that swaps between its _on and _off sprites for highlight. When pressed it
 * removes the menu and calls Loader.instance.LoadMenu.
 */
using UnityEngine;

public class RayButtonExit : RayButton {
	[SerializeField] private Sprite _on, _off;
	
	private void Start() {
		base.Start();
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	public override void Pressed() {
		GameManager.instance.RemoveMenu();
		Loader.instance.LoadMenu();
	}
	
	public override void Select() {
		_spriteRenderer.sprite = _on;
	}
	
	public override void Deselect() {
		_spriteRenderer.sprite = _off;
	}
}
