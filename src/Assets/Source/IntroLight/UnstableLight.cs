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
        float _startInt = _lightSource.intensity;
        float _targetInt;
        if (up)
            _targetInt = _startInt + _distanceAmplitude;
        else
            _targetInt = _startInt - _distanceAmplitude;

        float t = 0;
        while (t < 1)
        {
            _lightSource.intensity = Mathf.Lerp(_startInt, _targetInt, t);
            yield return new WaitForEndOfFrame();
            t += _speed * Time.deltaTime;
        }
        StartCoroutine(AnimateLight(!up));
    }
}
