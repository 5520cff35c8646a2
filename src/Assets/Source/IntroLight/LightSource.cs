/*
 * Holds one light's intensity, range and colour as public fields that LightSystem reads for its
 * shader arrays. Enable fades the intensity in from zero and then hands the light to an
 * UnstableLight on the same object, if there is one. Disable fades it out. Selecting the light in
 * the editor registers it in a LightSystem slot.
 */
using System.Collections;
using UnityEngine;

public class LightSource : MonoBehaviour {

	private LightSystem _ls;
	public float intensity = 1;
	public float distance = 10;
	public Color color = Color.white;
	
	void Start() {
	    
	}

	public void Enable() {
	    StartCoroutine(EnableCoroutine());
	}

	public void FastEnable() {
		UnstableLight _ul = GetComponent<UnstableLight>();
	    if(_ul != null)
	        _ul.ExternalEnable();
	}

	private IEnumerator EnableCoroutine()
	{
	    // The current intensity becomes the target, so Enable expects the light to still hold its
	    // full value. 100 steps of 0.01 per frame ramp up to it, whatever the time scale.
	    float _targetIntensity = intensity;
	    intensity = 0;
	    float t = 0;
	    while (t < 1)
	    {
	        intensity = Mathf.Lerp(0, _targetIntensity, t);
	        yield return new WaitForEndOfFrame();
	        t += 0.01f;
	    }
	    UnstableLight _ul = GetComponent<UnstableLight>();
	    if(_ul != null)
	        _ul.ExternalEnable();
	}

    public void Disable() {
		StopAllCoroutines();
        StartCoroutine(DisableCoroutine());
    }

    /// <summary>
    /// Fades from the current intensity to 0 over about one scaled second. Disable first stops any
    /// Enable ramp running on this component.
    /// </summary>
    private IEnumerator DisableCoroutine()
    {
        float _targetIntensity = intensity;
        intensity = 0;
        float t = 1;
        while (t > 0)
        {
            intensity = Mathf.Lerp(0, _targetIntensity, t);
            yield return new WaitForEndOfFrame();
            t -= Time.deltaTime;
        }
        intensity = 0;
    }
	
	void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 0.2f);
	}

	void OnDrawGizmosSelected () {
		// While the light is selected this runs repeatedly; EnableLight ignores a light that
		// already has a slot.
		Gizmos.DrawWireSphere(transform.position, distance*6);
		if(_ls == null) {
			_ls = GameObject.Find("LightSystem").GetComponent<LightSystem>();
		}
		_ls.EnableLight(this);
	}
}
