/*
 * Base for gaze buttons: it tints its sprite red when selected and white otherwise, and leaves
 * Pressed empty for subclasses to fill.
 */
using UnityEngine;

public class RayButton : MonoBehaviour {

	protected SpriteRenderer _spriteRenderer;

	protected void Start() {
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public virtual void Pressed() {
		
	}

	public virtual void Select() {
		_spriteRenderer.color = Color.red;
	}

	public virtual void Deselect() {
		_spriteRenderer.color = Color.white;
	}
}
