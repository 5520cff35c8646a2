/*
 * Drives a full-screen fade by stepping the alpha of the first material on this object's renderer
 * once per frame. GoBlack and GoBlackFast make it opaque and GoWhite clears it. Each first stops
 * any running fade, so the latest request wins. Only the slow fades raise the static StateBlack or
 * StateWhite events when they finish. Other scripts reach it through the static instance set in
 * Awake.
 */
using System.Collections;
using UnityEngine;

public class Fadebox : MonoBehaviour {

    public delegate void FadeboxState();
    public enum State { black, goingBlack, goingWhite, white }

    public static event FadeboxState StateBlack, StateWhite;

    private Color _col;
    public static Fadebox instance;

    private MeshRenderer _meshRenderer;

    private float _speed = 1;
    /// <summary>
    /// The alpha step per frame is _speed × _modifier, 0.02 by default, so a slow fade takes 50
    /// frames and the fast one (×10, a step of 0.2) takes 5.
    /// </summary>
    private float _modifier = 0.02f;

    private void Awake() {
        instance = this;
        _meshRenderer = GetComponent<MeshRenderer>();
    }

    public void GoWhite() {
        StopAllCoroutines();
        StartCoroutine(GoWhiteCoroutine());
    }

    public void GoBlack() {
        StopAllCoroutines();
        StartCoroutine(GoBlackCoroutine());
    }

    private IEnumerator GoWhiteCoroutine() {
        Color col = _meshRenderer.materials[0].color;
        float i = 1;
        while (i > 0) {
            col = _meshRenderer.materials[0].color;
            col.a = i;
            _meshRenderer.materials[0].color = col;
            // Steps are counted in frames, not seconds, so fade length depends on frame rate,
            // ignores Time.timeScale and keeps running while the game is paused.
            yield return new WaitForEndOfFrame();
            i -= _speed * _modifier;
        }

        // The event fires before alpha is forced to exactly 0 and the renderer is hidden.
        if (StateWhite != null)
            StateWhite();

        col.a = 0;
        _meshRenderer.materials[0].color = col;
        // GoBlack and GoBlackFast turn the renderer back on before fading in.
        _meshRenderer.enabled = false;
    }

    private IEnumerator GoBlackCoroutine() {
        _meshRenderer.enabled = true;
        Color col = _meshRenderer.materials[0].color;
        float i = 0;
        while (i < 1) {
            col = _meshRenderer.materials[0].color;
            col.a = i;
            _meshRenderer.materials[0].color = col;
            yield return new WaitForEndOfFrame();
            i += _speed * _modifier;
        }

        if(StateBlack != null)
            StateBlack();

        col.a = 1;
        _meshRenderer.materials[0].color = col;
    }

    public void GoBlackFast() {
        StopAllCoroutines();
        StartCoroutine(GoBlackFastCoroutine());
    }

    /// <summary>
    /// Unlike GoBlack, this raises no StateBlack event when it finishes.
    /// </summary>
    private IEnumerator GoBlackFastCoroutine() {
        _meshRenderer.enabled = true;
        Color col = _meshRenderer.materials[0].color;
        float i = 0;
        while (i < 1) {
            col = _meshRenderer.materials[0].color;
            col.a = i;
            _meshRenderer.materials[0].color = col;
            yield return new WaitForEndOfFrame();
            i += _speed * 10 * _modifier;
        }

        col.a = 1;
        _meshRenderer.materials[0].color = col;
    }

}
