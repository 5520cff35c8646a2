/*
 * Runs a single play session. After a timed countdown it starts the cart and music. Every frame it
 * multiplies gameTimeScale (lowered on damage or death) by systemTimeScale (zero while paused)
 * into Time.timeScale and drives the mixer pitches. Pausing instantiates a menu in front of the
 * camera whose buttons call back into the audio toggles and RemoveMenu. Damage fades the screen
 * through Fadebox and ramps time back up. WhiteBoardActivate fades a white overlay in and then
 * calls Loader's LoadMenu. Other scripts reach it through the static instance set in Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class GameManager : MonoBehaviour {

    [SerializeField] private GameObject _menuPrefab;
    [SerializeField] private AudioMixer _mixer;
    [SerializeField] private Transform _cameraTransform;
    [SerializeField] private Animator _cartAnimator;
    public Transform cartTransform;
    [SerializeField] private AudioSource _asMusic;
    [SerializeField] private GameObject _activeMenu;
    public GameObject activeMenu { get { return _activeMenu; } }
    [SerializeField] private Camera _camPC, _camLeft, _camRight;
    [SerializeField] private ParticleSystem _leftWheel, _leftWheelFront, _rightWheel, _rightWheelFront;
    [SerializeField] private MeshRenderer _whiteBoard;
    public bool gameStarted;
    private bool _pause = true;
    public static GameManager instance;
    private bool _holdin;
    private float _timerStart;
    private float speed = 1;
    private float _holdStartTime = float.MaxValue;
    [SerializeField] private CountDown _countDown;
    /// <summary>
    /// Each flag makes its countdown call fire only once, even though Update calls it on every
    /// frame past the threshold.
    /// </summary>
    private bool _said3, _said2, _said1, _saidGo;
    private bool _canPause = true;
    [SerializeField] private AudioSourcesController _asController;

    public float gameTimeScale = 1;
    public float systemTimeScale = 1;
    /// <summary>
    /// Starts at 2; GetHurt ends the run once it drops below 1.
    /// </summary>
    private int hp = 2;

    [SerializeField] private Material _mainMat;
    private AudioSource _asDamage;

    void Start () {
        _asDamage = GetComponent<AudioSource>();
        Application.targetFrameRate = 60;
        if(_cameraTransform == null)
            _cameraTransform = Camera.main.transform;
        instance = this;
        Cursor.visible = false;
        // The cover starts opaque and fades out over about 50 frames to reveal the scene.
        Fadebox.instance.GoWhite();
        _cartAnimator.speed = 1;
        Time.timeScale = 1;
	    _pause = false;
	    // Wheel sparks stay off until ToggleWheel turns a side on.
	    _leftWheel.Stop();
	    _rightWheel.Stop();
        _leftWheelFront.Stop();
        _rightWheelFront.Stop();
    }

    private void Say3() {
        if (!_said3) {
            _countDown.Say3();
            _said3 = true;
        }
    }

    private void Say2() {
        if (!_said2) {
            _countDown.Say2();
            _said2 = true;
        }
    }

    private void Say1() {
        if (!_said1) {
            _countDown.Say1();
            _said1 = true;
        }
    }

    /// <summary>
    /// No _saidGo flag is set here; SayGo still runs once, because LateStart sets gameStarted and
    /// that ends the countdown block in Update.
    /// </summary>
    private void SayGo() {
        if (!_saidGo) {
            _countDown.SayGo();
            LateStart();
        }
    }

    private void LateStart() {
        gameStarted = true;
        _pause = false;
        _asMusic.Play();
        _asMusic.pitch = 1;
        _cartAnimator.speed = 1;
        _cartAnimator.SetBool("can_move", true);
        Debug.Log("LATESTART");

        // Starts the first AudioSource found on the cart animator's object or its children.
        _cartAnimator.transform.GetComponentInChildren<AudioSource>().Play();
    }

    /// <summary>
    /// WhiteBoardCoroutine writes _Alpha on the shared material, which every renderer using that
    /// material sees; this puts it back to 1 and hides the board.
    /// </summary>
    public void ResetWhiteBoard() {
        _whiteBoard.sharedMaterial.SetFloat("_Alpha", 1);
        _whiteBoard.gameObject.SetActive(false);
    }
	
	void Update () {
	    // Time.timeScale is recomputed every frame, so other scripts change gameTimeScale or
	    // systemTimeScale rather than Time.timeScale. Example: gameTimeScale 0.5 with
	    // systemTimeScale 1 runs at half speed, and a systemTimeScale of 0 freezes time whatever
	    // gameTimeScale is. systemTimeScale is set at the end of Update, so a pause change shows
	    // here on the next frame.
	    Time.timeScale = gameTimeScale * systemTimeScale;
	    // Pitch follows only gameTimeScale, so slow motion lowers the pitch while pausing leaves
	    // it alone; TogglePause pauses the sources instead.
	    _mixer.SetFloat("SFXPitch", gameTimeScale);
	    _mixer.SetFloat("MusicPitch", gameTimeScale);
        if (!gameStarted) {
            // Time.deltaTime is scaled, so the countdown freezes while paused. The thresholds give
            // 3 at 12 s, 2 at 14 s, 1 at 16 s and go at 18 s.
            _timerStart += Time.deltaTime;
            if (_timerStart > 12)
                Say3();
            if (_timerStart > 14)
                Say2();
            if (_timerStart > 16)
                Say1();
            if(_timerStart > 18)
                SayGo();
        }

	    if (!_pause) {
	        systemTimeScale = speed;
	    } else {
	        systemTimeScale = 0;
	    }
	}

	public void TogglePause() {
		// Ignored once WhiteBoardCoroutine clears _canPause. Unpausing destroys the menu; pausing
		// spawns it 3.5 units in front of the camera, facing the same way as the camera.
		if (_canPause) {
		    if (_pause) {
		        _pause = false;
		        Destroy(_activeMenu);
		        _activeMenu = null;
		        _asMusic.UnPause();
		        _asController.UnPauseAll();
		    }
		    else {
		        Debug.Log("CREATE MENU");
		        _activeMenu = Instantiate(_menuPrefab, _cameraTransform.position + _cameraTransform.forward*3.5f, _cameraTransform.rotation);
		        _pause = true;
		        systemTimeScale = 0;
		        _asMusic.Pause();
		        _asController.PauseAll();
		    }
		}
	}

    /// <summary>
    /// Exactly -5 dB counts as on and becomes -80 dB; any other value, including -80, becomes -5.
    /// Returns true when music is now on.
    /// </summary>
    public bool ToggleMusic() {
        float mv = 0;
        // The bool GetFloat returns is ignored; if the parameter can't be read, mv stays 0 and
        // counts as off.
        _mixer.GetFloat("MusicVolume", out mv);
        bool sw = false;
        if (mv == -5)
            mv = -80;
        else {
            mv = -5;
            sw = true;
        }
        _mixer.SetFloat("MusicVolume", mv);
        return sw;
    }

    /// <summary>
    /// Same toggle for effects with 0 dB as on: 0 becomes -80 and any other value becomes 0.
    /// Returns true when effects are now on. Because mv starts at 0, an unreadable parameter reads
    /// as on.
    /// </summary>
    public bool ToggleSound() {
        float mv = 0;
        _mixer.GetFloat("SFXVolume", out mv);
        bool sw = false;
        if (mv == 0)
            mv = -80;
        else {
            mv = 0;
            sw = true;
        }
        _mixer.SetFloat("SFXVolume", mv);
        return sw;
    }

    /// <summary>
    /// Reports on only when the mixer holds exactly -5 dB, the level ToggleMusic sets for on.
    /// </summary>
    public bool GetMusicState() {
        float mv = 0;
        _mixer.GetFloat("MusicVolume", out mv);
        bool sw = false;
        if (mv == -5)
            sw = true;
        return sw;
    }

    public bool GetSoundState() {
        float mv = 0;
        _mixer.GetFloat("SFXVolume", out mv);
        bool sw = false;
        if (mv == 0)
            sw = true;
        return sw;
    }

    public void SetViewDistance(float distance) {
	    StartCoroutine(ViewDistanceCoroutine(distance));
    }

    /// <summary>
    /// Only destroys the menu object; _activeMenu and _pause keep their values. The buttons that
    /// call this load a scene right afterwards.
    /// </summary>
    public void RemoveMenu() {
        if(_activeMenu != null)
            Destroy(_activeMenu);
    }

    /// <summary>
    /// Eases the far planes of all three cameras and the fog end toward distance, and the fog start
    /// toward a third of it: distance 300 puts the fog start at 100. t grows by 0.1 per scaled
    /// second, so the blend takes about 10 s and halts while paused. The assignments after the loop
    /// set the exact targets, since the loop stops before t reaches 1.
    /// </summary>
    private IEnumerator ViewDistanceCoroutine(float distance) {
        float startFarClipPlaneLeft = _camLeft.farClipPlane;
        float startFarClipPlaneRight = _camRight.farClipPlane;
        float startFarClipPlanePC = _camPC.farClipPlane;
        float startFogStartDistance = RenderSettings.fogStartDistance;
        float startFogEndDistance = RenderSettings.fogEndDistance;
        float targetFogStartDistance = distance/3;
        float t = 0;
        while (t < 1) {
            _camLeft.farClipPlane = Mathf.Lerp(startFarClipPlaneLeft, distance, t);
            _camRight.farClipPlane = Mathf.Lerp(startFarClipPlaneRight, distance, t);
            _camPC.farClipPlane = Mathf.Lerp(startFarClipPlanePC, distance, t);
            RenderSettings.fogEndDistance = Mathf.Lerp(startFogEndDistance, distance, t);
            RenderSettings.fogStartDistance = Mathf.Lerp(startFogStartDistance, targetFogStartDistance, t);
            yield return new WaitForEndOfFrame();
            t += 0.1f * Time.deltaTime;
        }
        _camLeft.farClipPlane = distance;
        _camRight.farClipPlane = distance;
        _camPC.farClipPlane = distance;
        RenderSettings.fogEndDistance = distance;
        RenderSettings.fogStartDistance = targetFogStartDistance;
    }

    /// <summary>
    /// Each side switches its rear and front sparks together, based on whether the rear system is
    /// playing.
    /// </summary>
    public void ToggleWheel(TriggerCarSparkles.Side side) {
        if (side == TriggerCarSparkles.Side.left) {
            if (_leftWheel.isPlaying) {
                _leftWheel.Stop();
                _leftWheelFront.Stop();
            }
            else {
                _leftWheel.Play();
                _leftWheelFront.Play();
            }
        }
        else {
            if (_rightWheel.isPlaying) {
                _rightWheel.Stop();
                _rightWheelFront.Stop();
            }
            else {
                _rightWheel.Play();
                _rightWheelFront.Play();
            }
        }
    }

    public void WhiteBoardActivate() {
        StartCoroutine(WhiteBoardCoroutine());
    }

    /// <summary>
    /// Turns off pausing and stops the effects sources for good. It then fades _Alpha in along t
    /// cubed (t 0.5 gives 0.125) over about 4 scaled seconds, so the board stays faint at first and
    /// fills in at the end.
    /// </summary>
    private IEnumerator WhiteBoardCoroutine() {
	    _whiteBoard.gameObject.SetActive(true);
        Material mat = _whiteBoard.sharedMaterial;
        mat.SetFloat("_Alpha", 0);
	    _asController.StopAll();
	    _canPause = false;
        float t = 0;
        while (t < 1) {
            mat.SetFloat("_Alpha", t*t*t);
            yield return new WaitForEndOfFrame();
            t += 0.25f*Time.deltaTime;
        }
        mat.SetFloat("_Alpha", 1);

        // Invoke counts scaled time, so GoToMenu runs 6 game seconds after the board turns opaque.
        Invoke("GoToMenu", 6);
    }

    private void GoToMenu() {
        Loader.instance.LoadMenu();
    }

    /// <summary>
    /// With hp at 2 and damage 1, the first hit fades to black and recovers, and the second calls
    /// Loader's LoadGame. Every hit plays the damage sound.
    /// </summary>
    public void GetHurt(int damage) {
	    hp -= damage;
	    _asDamage.Play();
	    if (hp < 1) {
		    Loader.instance.LoadGame();
		    // Die starts after the load request and eases gameTimeScale down from its current
		    // value.
		    Die();
	    }
	    else {
		    Fadebox.instance.GoBlackFast();
		    StartCoroutine(PrepareToRestoreSelf());
	    }
    }

    private void Die() {
        StartCoroutine(DieCoroutine());
    }

    /// <summary>
    /// Lowers gameTimeScale by 0.01 per frame, so from 1 it takes about 100 frames. The last value
    /// written is the final positive t, not 0.
    /// </summary>
    private IEnumerator DieCoroutine() {
        float t = gameTimeScale;
	    while (t > 0) {
		    yield return new WaitForEndOfFrame();
		    gameTimeScale = t;
		    t -= 0.01f;
	    }
    }

    /// <summary>
    /// Waits about ten frames (t steps by 0.1), longer than the five-frame fast black fade, before
    /// recovery starts.
    /// </summary>
    private IEnumerator PrepareToRestoreSelf() {
        float t = 0;
	    while (t < 1) {
		    yield return new WaitForEndOfFrame();
		    t += 0.1f;
	    }

	    StartCoroutine(RestoreSelf());
    }

    /// <summary>
    /// Fades the cover back out and ramps gameTimeScale up from 0 by 0.004 per frame, about 250
    /// frames, then sets it to 1. The first value written is 0, so the game stands still briefly
    /// right after the hit.
    /// </summary>
    private IEnumerator RestoreSelf() {
        Fadebox.instance.GoWhite();
        float t = 0;
	    while (t < 1) {
		    yield return new WaitForEndOfFrame();
		    gameTimeScale = t;
		    t += 0.004f;
	    }
	    gameTimeScale = 1;
    }
}
