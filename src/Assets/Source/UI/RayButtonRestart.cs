/*
 * Pause-menu button that removes the menu and calls Loader.instance.LoadGame when pressed. It
 * shows its _on sprite while highlighted and _off otherwise.
 */
using UnityEngine;

public class RayButtonRestart : RayButton {
    [SerializeField] private Sprite _on, _off;

    private void Start() {
        base.Start();

    }

    public override void Pressed() {
        Debug.Log("Restarting");
        GameManager.instance.RemoveMenu();
        Loader.instance.LoadGame();
    }

    public override void Select() {
        _spriteRenderer.sprite = _on;
    }

    public override void Deselect() {
        _spriteRenderer.sprite = _off;
    }
}
