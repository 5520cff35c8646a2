/*
 * Builds each level's objects in code and wires their serialized fields by name. Start sets the
 * mixer's starting values and hands Engine the two builders, Intro at index 0 and Game at index 1;
 * Engine calls the one for the index it loads. Both builders call Common for the fade box and
 * loader. They then make objects through Go and attach components with Add, which sets fields by
 * name as "name, value" pairs. Trigger, Button, Camera and MenuButton repeat the recurring shapes:
 * sphere colliders, the ray layer, the camera tag and parenting.
 */
using UnityEngine;
using UnityEngine.Audio;

// The build's level list, each level built in code in its plainest form, as its scene would load it:
// 0 the intro, 1 the game. Clips, sprites and materials are blank placeholders.
public static class Levels {

	/// <summary>
	/// Made once in Start and not per level, so loading a level again keeps the same mixer and its
	/// values; Game hands it to GameManager.
	/// </summary>
	public static AudioMixer mixer;
	/// <summary>
	/// Looked up once by name. Button and the gaze object go on this layer, the one the
	/// "_layerMask" values name, so rays cast with those masks can hit them.
	/// </summary>
	static readonly int _rayLayer = LayerMask.NameToLayer("RayLayer");

	// A fresh start: the mixer's starting values, then level 0.
	public static void Start(){
		mixer = new AudioMixer();
		mixer.SetFloat("MusicVolume", -5);
		mixer.SetFloat("SFXVolume", 0);
		// Engine.Start loads level 0 before it returns, so the mixer must already exist and hold
		// its starting values by then.
		Engine.Start(Intro, Game);
	}

	public static void Intro(){
		Debug.Log("-- level 0 loads: the intro");
		// With no parent the camera sits at the origin; the name "Main Camera" also gives it the
		// MainCamera tag and MouseLook.
		Camera("Main Camera", null);
		Common();
		Go("GMode").AddComponent<GMode>();

		GameObject tap = Go("TapToStart", new Vector3(0, -2, 5));
		tap.AddComponent<AudioSource>();
		// The renderer exists but starts hidden.
		tap.AddComponent<MeshRenderer>().enabled = false;
		// This one IntroTapToStart is handed to both mode buttons below.
		IntroTapToStart tapToStart = Add<IntroTapToStart>(tap, "_layerMask", (LayerMask)LayerMask.GetMask("RayLayer"));

		// 30 degrees to the left and to the right of the camera's view
		Add<RayButtonsIntro>(Button("ModeOne", new Vector3(-3, 0, 5.2f), 1), "_tapToStart", tapToStart, "_mode", GameMode.Mode.modeOne);
		// The two buttons differ only in the sign of x and the mode; atan(3 / 5.2) is about 30
		// degrees, which gives the angles named above.
		Add<RayButtonsIntro>(Button("ModeTwo", new Vector3(3, 0, 5.2f), 1), "_tapToStart", tapToStart, "_mode", GameMode.Mode.modeTwo);
	}

	public static void Game(){
		Debug.Log("-- level 1 loads: the game");
		Common();
		LightSource[] lights = new LightSource[3];
		for(int i = 0; i < 3; i++){
			// Three lights at x 3 and height 4, at z 0, 10 and 20.
			lights[i] = Go("Light" + i, new Vector3(3, 4, i * 10)).AddComponent<LightSource>();
		}
		// _lightSources gets an empty array of the same length, three, as the first lights.
		Add<LightSystem>(Go("LightSystem"), "_firstLightSources", lights, "_lightSources", new LightSource[3]);
		Add<GameMode>(Go("GameMode"), "_mode1Objects", new[] { Go("ModeOneObject") }, "_mode2Objects", new[] { Go("ModeTwoObject") });
		Go("BackButton").AddComponent<BackButtonHandler>();

		// the cart on its ride, the player's camera on it
		GameObject cart = Go("Cart");
		cart.AddComponent<Rigidbody>();
		cart.AddComponent<SphereCollider>();
		Animator cartAnimator = cart.AddComponent<Animator>();
		// RideClip looks up the Animator added just above and moves the cart while that Animator's
		// can_move is set.
		cart.AddComponent<RideClip>();
		AudioSource cartSound = cart.AddComponent<AudioSource>();
		GameObject train = Go("Train", new Vector3(0, 0, -3));
		AudioSource trainHorn = train.AddComponent<AudioSource>();
		// The train stands 3 units behind the cart; only its Animator goes to CartController.
		Add<CartController>(cart, "_trainAnim", train.AddComponent<Animator>());
		// Parented to the cart, so the Camera helper places it one unit up in the cart's local
		// space and it rides along.
		Camera camera = Camera("Main Camera", cart.transform);
		GameObject wheels = Go("Wheels", parent: cart.transform);

		GameObject menu = Go("Menu");
		menu.AddComponent<Menu>();
		// Each button sits on a corner of a 2 by 2 square around the menu, for example Music at
		// (-1, 1); its sprites are named after it, here "Music on" and "Music off".
		MenuButton<RayButtonMusic>(menu, "Music", -1, 1, "_spriteOn", "_spriteOff");
		MenuButton<RayButtonSound>(menu, "Sound", 1, 1, "_spriteOn", "_spriteOff");
		// Restart and Exit take their sprites in fields named _on and _off, where Music and Sound
		// use _spriteOn and _spriteOff.
		MenuButton<RayButtonRestart>(menu, "Restart", -1, -1, "_on", "_off");
		MenuButton<RayButtonExit>(menu, "Exit", 1, -1, "_on", "_off");

		// A child of the camera, half a unit in front, so it stays in view wherever the cart goes;
		// it starts inactive.
		GameObject board = Go("WhiteBoard", new Vector3(0, 0, 0.5f), camera.transform);
		board.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "White" };
		board.SetActive(false);
		GameObject countDown = Go("CountDown", new Vector3(0, 1, 4));
		countDown.AddComponent<AudioSource>();
		countDown.AddComponent<TextMesh>();
		countDown.AddComponent<MeshRenderer>();
		// The clip array is in the order go, one, two, three, so index n holds the clip named for
		// n, and index 0 holds "go".
		Add<CountDown>(countDown, "_clips", new[] { Clip("go"), Clip("one"), Clip("two"), Clip("three") });

		// the track, with its triggers
		Add<TriggerDrawDepth>(Trigger("DrawDepth", 4), "_distance", 30f);
		Add<TriggerLight>(Trigger("LightTrigger", 8), "_lightSource", Go("Lamp", new Vector3(-2, 3, 10)).AddComponent<LightSource>());
		GameObject gaze = Go("GazeObject", new Vector3(8, 1, 16));
		gaze.layer = _rayLayer;
		gaze.AddComponent<SphereCollider>().radius = 1.5f;
		Go("Circle", parent: gaze.transform).AddComponent<SpriteRenderer>();
		// The death trigger is made before GazeObject so it can go into _triggerComplete. Its own
		// _toDisable can only be set once GazeObject exists, below.
		TriggerDeath death = Trigger("Death", 24).AddComponent<TriggerDeath>();
		// Engine.Prefab takes CircleComplete out of the level, so it gets no messages until it is
		// cloned.
		GazeObject gazeObject = Add<GazeObject>(gaze, "_layerMask", (LayerMask)LayerMask.GetMask("RayLayer"),
			"_triggerComplete", new Trigger[] { death }, "_circleComplete", Engine.Prefab(Go("CircleComplete")),
			"_frames", new[] { Sprite("Frame0"), Sprite("Frame1"), Sprite("Frame2"), Sprite("Frame3") });
		death.SetField("_toDisable", gazeObject);
		// The gaze trigger at z 12 sets off the gaze object, which stands off the track at x 8, z
		// 16.
		Add<TriggerTrigger>(Trigger("GazeTrigger", 12), "_triggerToTrigger", gazeObject);
		GameObject scream = Go("Scream", new Vector3(-3, 0, 30));
		AudioSource screamSound = scream.AddComponent<AudioSource>();
		Add<TriggerTrigger>(Trigger("ScreamTrigger", 28), "_triggerToTrigger", scream.AddComponent<TriggerAudio>());
		Add<TriggerCarSparkles>(Trigger("Sparkles", 32), "_side", TriggerCarSparkles.Side.left);
		Trigger("WhiteBoardTrigger", 36).AddComponent<TriggerWhiteBoard>();

		GameObject gameManager = Go("GameManager");
		gameManager.AddComponent<AudioSource>();
		// The menu becomes a prefab only after its four buttons are built, so Prefab takes them
		// out of the level with it. Each Wheel call makes a new WheelSparks child of Wheels. Left
		// and Right cameras hang one unit above the main camera.
		Add<GameManager>(gameManager, "_menuPrefab", Engine.Prefab(menu), "_mixer", mixer, "_cartAnimator", cartAnimator,
			"cartTransform", cart.transform, "_asMusic", Go("MusicPlayer").AddComponent<AudioSource>(),
			"_camPC", camera, "_camLeft", Camera("Left Camera", camera.transform), "_camRight", Camera("Right Camera", camera.transform),
			"_leftWheel", Wheel(wheels), "_leftWheelFront", Wheel(wheels), "_rightWheel", Wheel(wheels), "_rightWheelFront", Wheel(wheels),
			"_whiteBoard", board.GetComponent<MeshRenderer>(), "_countDown", countDown.GetComponent<CountDown>(),
			"_asController", Add<AudioSourcesController>(Go("AudioSourcesController"), "_sfx", new[] { cartSound, screamSound }, "_trainHorn", trainHorn));
	}

	// the fade box and the loader, in both levels
	static void Common(){
		GameObject fadebox = Go("Fadebox");
		fadebox.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Fade", color = Color.black };
		fadebox.AddComponent<Fadebox>();
		Go("Loader").AddComponent<Loader>();
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent, or in
	/// world space when there is none; both default to the origin or no parent.
	/// </summary>
	public static GameObject Go(string name, Vector3 position = default(Vector3), Transform parent = null){
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = position;
		return go;
	}

	// a component with its serialized fields set by name: "_field", value, ...
	public static T Add<T>(GameObject go, params object[] fields) where T : Component, new() {
		T component = go.AddComponent<T>();
		for(int i = 0; i < fields.Length; i += 2){
			component.SetField((string)fields[i], fields[i + 1]);
		}
		return component;
	}

	/// <summary>
	/// A trigger sphere of radius 1 on the track line x 0 at depth z.
	/// </summary>
	public static GameObject Trigger(string name, float z){
		GameObject go = Go(name, new Vector3(0, 0, z));
		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		collider.radius = 1;
		return go;
	}

	static Camera Camera(string name, Transform parent){
		// A child camera goes one unit above its parent; a camera with no parent sits at the
		// origin.
		GameObject go = Go(name, parent == null ? new Vector3() : Vector3.up, parent);
		if(name == "Main Camera"){
			go.tag = "MainCamera";
			go.AddComponent<MouseLook>();
		}
		return go.AddComponent<Camera>();
	}

	static GameObject Button(string name, Vector3 position, float radius){
		GameObject go = Go(name, position);
		go.layer = _rayLayer;
		go.AddComponent<SphereCollider>().radius = radius;
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static void MenuButton<T>(GameObject menu, string name, float x, float y, string on, string off) where T : RayButton, new() {
		// Placed at world (x, y, 0) and then reparented. SetParent keeps the world position, and
		// the menu stands at the origin, so the local offset is also (x, y, 0).
		GameObject go = Button(name, new Vector3(x, y, 0), 0.5f);
		go.transform.SetParent(menu.transform);
		Add<T>(go, on, Sprite(name + " on"), off, Sprite(name + " off"));
	}

	static ParticleSystem Wheel(GameObject wheels){
		return Go("WheelSparks", parent: wheels.transform).AddComponent<ParticleSystem>();
	}

	static AudioClip Clip(string name){
		return new AudioClip { name = name };
	}

	static Sprite Sprite(string name){
		return new Sprite { name = name };
	}
}
