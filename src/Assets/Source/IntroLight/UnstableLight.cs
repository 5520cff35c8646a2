/*
 * Makes a LightSource flicker by easing its intensity up and down by _distanceAmplitude without
 * end, each leg lasting about 1/_speed scaled seconds. Start first lowers the intensity by half
 * the amplitude, so the swing centres on the original value. ExternalEnable starts a further cycle
 * without stopping those already running.
 */
using System.Collections;
using UnityEngine;

public class UnstableLight : MonoBehaviour {
    [SerializeField]
    private float _distanceAmplitude;
    [SerializeField, Range(1, 16)]
    private float _speed = 1;

    private LightSource _lightSource;

    void Start() {
        _lightSource = GetComponent<LightSource>();
        if (!_lightSource)
            Destroy(this);

        _lightSource.intensity -= _distanceAmplitude/2;

        StartCoroutine(AnimateLight(true));
    }

    public void ExternalEnable() {
        StartCoroutine(AnimateLight(true));
    }

    private IEnumerator AnimateLight(bool up) {
        float startIntensity = _lightSource.intensity;
        float targetIntensity;
        if (up)
            targetIntensity = startIntensity + _distanceAmplitude;
        else
            targetIntensity = startIntensity - _distanceAmplitude;

        float t = 0;
        while (t < 1)
        {
            _lightSource.intensity = Mathf.Lerp(startIntensity, targetIntensity, t);
            yield return new WaitForEndOfFrame();
            t += _speed * Time.deltaTime;
        }
        // The next leg starts from wherever the intensity ended and goes the other way.
        StartCoroutine(AnimateLight(!up));
    }
}
