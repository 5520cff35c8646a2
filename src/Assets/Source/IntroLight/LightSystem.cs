/*
 * Feeds up to three lights to shaders as global arrays of positions, ranges, intensities and
 * colours, plus an ambient level. It rebuilds them every frame from the _lightSources slots, in
 * edit mode too. Awake fills the slots from _firstLightSources. EnableLight then places new lights
 * round-robin, skipping the slot pinned by FixLight, and pushes the values at once through
 * UpdateShaderValues. LightSource objects only hold data; this class decides which three reach the
 * shaders.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightSystem : MonoBehaviour {
	public static LightSystem instance;
    public float fogOffsetAmp = 1;
	private float _farFogOffset;
	[SerializeField]
	private Transform _fogStartTransform;
	public float ambient = 0.7f;
    /// <summary>
    /// Both serialized arrays need at least this many entries, because Awake and EnableLight index
    /// them up to this count.
    /// </summary>
    private int _lightCount = 3;

	[SerializeField]
    private LightSource[] _firstLightSources;
    [SerializeField]
    private LightSource[] _lightSources;
    [SerializeField]
    private int _lastLightIndex;
    /// <summary>
    /// The slot EnableLight skips; -1 means no slot is pinned.
    /// </summary>
    private int _fixedIndex = -1;
	
	void Awake () {
	    // Resets any slowdown left in Time.timeScale when this object wakes.
	    Time.timeScale = 1;
        instance = this;
        for (int i = 0; i < _lightCount; i++)
        {
            _lightSources[i] = _firstLightSources[i];
        }
        // The first light added through EnableLight goes into slot 0 and replaces the first
        // initial light.
        _lastLightIndex = 0;
	}

	// Update is called once per frame
	void Update () {
        float[] intensities = new float[_lightCount];
        float[] distances = new float[_lightCount];
        Vector4[] colors = new Vector4[_lightCount];
        Vector4[] positions = new Vector4[_lightCount];
        for (int i = 0; i < _lightCount; i++)
        {
            // A missing or empty slot sends intensity 0, range 0 and an opaque black colour, so it
            // carries no light.
            if (_lightSources.Length > i && _lightSources[i] != null)
            {
                intensities[i] = _lightSources[i].intensity;
                distances[i] = _lightSources[i].distance;
                colors[i].x = _lightSources[i].color.r;
                colors[i].y = _lightSources[i].color.g;
                colors[i].z = _lightSources[i].color.b;
                colors[i].w = _lightSources[i].color.a;
                positions[i] = new Vector4(_lightSources[i].transform.position.x, _lightSources[i].transform.position.y,
                    _lightSources[i].transform.position.z, 0);
            }
            else
            {
                intensities[i] = 0;
                distances[i] = 0;
                colors[i] = new Vector4(0,0,0,1);
                positions[i] = new Vector4(0,0,0,0);
            }
        }
        Shader.SetGlobalVectorArray("_LightPositions", positions);
        Shader.SetGlobalFloatArray("_LightDistances", distances);
        Shader.SetGlobalFloatArray("_LightIntensities", intensities);
        Shader.SetGlobalVectorArray("_LightColors", colors);
        Shader.SetGlobalFloat("_AmbientIntensity", ambient);
	}

    /// <summary>
    /// Does the same upload as Update, so a slot change applies before the next frame.
    /// </summary>
    public void UpdateShaderValues() {
		float[] intensities = new float[_lightCount];
        float[] distances = new float[_lightCount];
        Vector4[] colors = new Vector4[_lightCount];
        Vector4[] positions = new Vector4[_lightCount];
        for (int i = 0; i < _lightCount; i++)
        {
            if (_lightSources.Length > i && _lightSources[i] != null)
            {
                intensities[i] = _lightSources[i].intensity;
                distances[i] = _lightSources[i].distance;
                colors[i].x = _lightSources[i].color.r;
                colors[i].y = _lightSources[i].color.g;
                colors[i].z = _lightSources[i].color.b;
                colors[i].w = _lightSources[i].color.a;
                positions[i] = new Vector4(_lightSources[i].transform.position.x, _lightSources[i].transform.position.y,
                    _lightSources[i].transform.position.z, 0);
            }
            else
            {
                intensities[i] = 0;
                distances[i] = 0;
                colors[i] = new Vector4(0,0,0,1);
                positions[i] = new Vector4(0,0,0,0);
            }
        }
        Shader.SetGlobalVectorArray ("_LightPositions", positions);
        Shader.SetGlobalFloatArray ("_LightDistances", distances);
        Shader.SetGlobalFloatArray ("_LightIntensities", intensities);
        Shader.SetGlobalVectorArray("_LightColors", colors);
        Shader.SetGlobalFloat("_AmbientIntensity", ambient);
	}

    public void EnableLight(LightSource ls)
    {
        Debug.Log("Setting new light");
        bool _exists = false;
	    for (int i = 0; i < _lightCount; i++)
	    {
	        // A light that is already in any slot is ignored, so selecting it again does not move
	        // the slots round.
	        if (_lightSources[i] == ls)
	            _exists = true;
	    }
        if (!_exists)
        {
            // Example with three slots, slot 1 pinned and _lastLightIndex 0: the light goes into
            // slot 0, the index moves to 1, matches the pin and steps to 2; the next light goes
            // into slot 2 and the index wraps to 0.
            _lightSources[_lastLightIndex] = ls;
            _lastLightIndex++;
            if (_lastLightIndex >= _lightCount)
                _lastLightIndex = 0;
            if (_lastLightIndex == _fixedIndex)
                _lastLightIndex++;
            if (_lastLightIndex >= _lightCount)
                _lastLightIndex = 0;

            UpdateShaderValues();
        }
        
    }

    /// <summary>
    /// Pins whichever slot holds ls now. If ls is in no slot the earlier pin stays; if it is in
    /// several, the last one wins.
    /// </summary>
    public void FixLight(LightSource ls) {
        for(int i = 0; i < _lightCount; i++) {
            if(_lightSources[i] == ls)
                _fixedIndex = i;
        }
    }

}
