/*
 * Sound-effects counterpart of the music button: its sprite follows GameManager's SFX volume
 * state, read in Start and updated from ToggleSound's result on each press.
 */
using UnityEngine;

public class RayButtonSound : RayButton {

    private bool _on;

    [SerializeField] private Sprite _spriteOn, _spriteOff;

    protected void Start() {
        base.Start();
        _on = GameManager.instance.GetSoundState();
        if(_on)
            _spriteRenderer.sprite = _spriteOn;
        else
            _spriteRenderer.sprite = _spriteOff;
    }

    public override void Pressed() {
        _on = GameManager.instance.ToggleSound();
        if(_on)
            _spriteRenderer.sprite = _spriteOn;
        else
            _spriteRenderer.sprite = _spriteOff;
    }
}
