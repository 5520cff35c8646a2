/*
 * Plays the example's levels as a player would, using the Play helpers to step frames, move the
 * view, tap and press keys. It then checks the scene's objects, sounds, animator flags, mixer
 * values and shader globals. Most tests begin with Game() or Ride(), which call Levels.Start
 * afresh, so each test starts from the same scene. Tests that move the cart onto a trigger call
 * Halt() first. Seconds truncates to whole frames, and several waits add a tenth of a second so
 * they land past the time they check.
 */
using UnityEngine;
using Xunit;
using static Play;

// One test a job of shared/jobs.md, played through the example's levels.
public class JobTests
{
    [Fact]
    public void Looking_at_a_mode_button_and_tapping_picks_that_mode_and_loads_the_game()
    {
        // Levels.Start loads level 0, the intro, and one frame runs before the first look.
        Levels.Start();
        Engine.Frame();
        var tapSprite = Get<MeshRenderer>("TapToStart");
        // Looking left shows the tap prompt at the left button, at (-3, -2.1). One look back to
        // the middle hides it, and a second look right shows it again at x = 3.
        Look(-10, 0);
        Assert.True(tapSprite.enabled);
        Assert.Equal((-3f, -2.1f), (Find("TapToStart").position.x, Find("TapToStart").position.y));
        Look(10, 0);
        Assert.False(tapSprite.enabled);
        Look(10, 0);
        Assert.True(tapSprite.enabled);
        Assert.Equal(3f, Find("TapToStart").position.x);
        // Kept from before the tap so that Assert.Same can check the mode object picked in the
        // intro is still the one in place after level 1 loads. Assert.True on it relies on Unity's
        // Object-to-bool conversion, which is false once the object is destroyed.
        var gmode = GMode.instance;
        // The view is on the right button, so the tap picks modeTwo and plays the prompt's sound.
        // Level 1 only arrives later: GameManager is still absent until a second has passed.
        Tap();
        Assert.True(Get<AudioSource>("TapToStart").isPlaying);
        Assert.Equal(GameMode.Mode.modeTwo, GMode.instance.gmode);
        Assert.Null(Find("GameManager"));
        Seconds(1);
        Assert.NotNull(Find("GameManager"));
        Assert.True(gmode);
        Assert.Same(gmode, GMode.instance);
    }

    [Fact]
    public void The_game_switches_off_the_other_modes_objects()
    {
        // modeTwo is set before level 1 loads, so the level starts with no findable ModeOneObject.
        Game(GameMode.Mode.modeTwo);
        Assert.Null(Find("ModeOneObject"));
        Assert.NotNull(Find("ModeTwoObject"));
    }

    [Fact]
    public void The_countdown_says_3_2_1_GO_and_GO_starts_the_ride()
    {
        Game();
        Assert.False(Get<ParticleSystem>("WheelSparks").isPlaying);
        Assert.False(Get<MeshRenderer>("CountDown").enabled);
        var text = Get<TextMesh>("CountDown");
        var voice = Get<AudioSource>("CountDown");
        // By 12.1 s the fade box is off and the countdown shows "3" with its voice playing.
        Seconds(12.1f);
        Assert.False(Get<MeshRenderer>("Fadebox").enabled);
        Assert.True(Get<MeshRenderer>("CountDown").enabled);
        Assert.Equal(("3", "three", true), (text.text, voice.clip.name, voice.isPlaying));
        // Each countdown step lasts 2 s: "3" at 12.1 s, "2" at 14.1 s, "1" at 16.1 s and "GO!" at
        // 18.1 s, which Ride's 18.2 s wait just passes.
        Seconds(2);
        Assert.Equal(("2", "two"), (text.text, voice.clip.name));
        Seconds(2);
        Assert.Equal(("1", "one"), (text.text, voice.clip.name));
        // The cart cannot move until GO. GO sets can_move and starts the music and the cart's own
        // sound together.
        Assert.False(Get<Animator>("Cart").GetBool("can_move"));
        Seconds(2);
        Assert.Equal(("GO!", "go"), (text.text, voice.clip.name));
        Assert.True(Get<Animator>("Cart").GetBool("can_move"));
        Assert.True(Get<AudioSource>("MusicPlayer").isPlaying);
        Assert.True(Get<AudioSource>("Cart").isPlaying);
        // 3.1 s after GO the countdown object is gone.
        Seconds(3.1f);
        Assert.Null(Find("CountDown"));
    }

    [Fact]
    public void A_tap_starts_the_cart_holding_runs_it_fast_and_the_menu_stops_it()
    {
        // The train's speed stays 0 until the first tap, after which cart and train share speed 1.
        // Holding the button for 0.6 s lifts both to 6, and one frame after release both are back
        // to 1.
        Ride();
        var cart = Get<Animator>("Cart");
        var train = Get<Animator>("Train");
        Assert.Equal(0f, train.speed);
        Tap();
        Assert.Equal((1f, 1f), (cart.speed, train.speed));
        Input.Hold(true);
        Seconds(0.6f);
        Assert.Equal((6f, 6f), (cart.speed, train.speed));
        Input.Hold(false);
        Engine.Frame();
        Assert.Equal((1f, 1f), (cart.speed, train.speed));
        // Each arrow press steps baseSpeed by 0.05: up takes it to 0.35 and two downs to 0.25, so
        // it started at 0.3. Four decimal places absorb the float rounding of repeated steps.
        var controller = Get<CartController>("Cart");
        Press(KeyCode.UpArrow);
        Assert.Equal(0.35f, controller.baseSpeed, 4);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Assert.Equal(0.25f, controller.baseSpeed, 4);
        // The press opens the pause menu, and the frame after it shows both animators at speed 0.
        Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal((0f, 0f), (cart.speed, train.speed));
    }

    [Fact]
    public void The_back_button_pauses_into_the_menu_and_a_second_press_resumes()
    {
        Ride();
        // The menu opens about 3.5 units from the main camera, checked to one decimal place. The
        // time scale only reads 0 one frame later.
        Press(KeyCode.Escape);
        Assert.Equal(3.5f, Vector3.Distance(Find("Menu").position, Find("Main Camera").position), 1);
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<AudioSource>("MusicPlayer").isPlaying);
        Assert.False(Get<AudioSource>("Cart").isPlaying);
        // RideClip moves the cart by speed times Time.deltaTime, and deltaTime is zero at time
        // scale 0, so a paused second leaves z unchanged.
        float z = Find("Cart").position.z;
        Seconds(1);
        Assert.Equal(z, Find("Cart").position.z);
        // The second press closes the menu at once, but time scale 1 and the unpaused sounds show
        // only after another frame. The cart then moves on past z.
        Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Null(Find("Menu"));
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<AudioSource>("MusicPlayer").isPlaying);
        Assert.True(Get<AudioSource>("Cart").isPlaying);
        Assert.True(Find("Cart").position.z > z);
    }

    [Fact]
    public void The_menu_toggles_music_and_sound_restarts_and_exits()
    {
        Ride();
        Press(KeyCode.Escape);
        Engine.Frame();
        var music = Get<SpriteRenderer>("Music");
        Assert.Equal("Music on", music.sprite.name);
        // Looking up-left highlights the music button in red. Each tap flips its sprite and sets
        // the mixer's MusicVolume: -80 for off, -5 for on.
        Look(-5, 5);
        Assert.Equal(Color.red, music.color);
        Tap();
        Assert.True(Levels.mixer.GetFloat("MusicVolume", out float volume));
        Assert.Equal(("Music off", -80f), (music.sprite.name, volume));
        Tap();
        Levels.mixer.GetFloat("MusicVolume", out volume);
        Assert.Equal(("Music on", -5f), (music.sprite.name, volume));
        // Looking right moves the highlight to the sound button, so music goes back to white and
        // the tap sets SFXVolume to -80.
        Look(10, 0);
        Assert.Equal(Color.white, music.color);
        Tap();
        Levels.mixer.GetFloat("SFXVolume", out volume);
        Assert.Equal(("Sound off", -80f), (Get<SpriteRenderer>("Sound").sprite.name, volume));
        // Closing and reopening the menu still shows sound off, so that setting outlives the
        // closed menu.
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("Sound off", Get<SpriteRenderer>("Sound").sprite.name);
        Look(5, 5);
        Tap();
        Assert.Equal("Sound on", Get<SpriteRenderer>("Sound").sprite.name);

        // The restart button closes the menu, and a second later a different GameManager is in
        // place, so the level was loaded again.
        Look(-10, -10);
        Assert.Equal("Restart on", Get<SpriteRenderer>("Restart").sprite.name);
        var game = GameManager.instance;
        Tap();
        Assert.Null(Find("Menu"));
        Seconds(1);
        Assert.NotSame(game, GameManager.instance);

        // Exit closes the menu, and a second later the intro's tap prompt exists again.
        Press(KeyCode.Escape);
        Engine.Frame();
        Look(5, -5);
        Assert.Equal("Exit on", Get<SpriteRenderer>("Exit").sprite.name);
        Tap();
        Assert.Null(Find("Menu"));
        Seconds(1);
        Assert.NotNull(Find("TapToStart"));
    }

    [Fact]
    public void The_cart_entering_a_trigger_fires_its_scare()
    {
        Ride();
        Enter("ScreamTrigger");
        Assert.True(Get<AudioSource>("Scream").isPlaying);
    }

    [Fact]
    public void A_light_trigger_fades_its_light_in_and_the_shaders_get_it()
    {
        Ride();
        Halt();
        // The lamp starts nearly dark and reaches intensity 1 after 101 frames. The light system
        // puts it in slot 0 of the shader's intensity and position arrays, with a second light in
        // slot 1, and the ambient stays 0.7.
        Enter("LightTrigger");
        var lamp = Get<LightSource>("Lamp");
        Assert.True(lamp.intensity < 0.1f);
        Frames(101);
        Assert.Equal(1f, lamp.intensity, 3);
        Assert.Equal(1f, Shader.GetGlobalFloatArray("_LightIntensities")[0], 3);
        var slots = Shader.GetGlobalVectorArray("_LightPositions");
        Assert.Equal((-2f, 3f, 10f), (slots[0].x, slots[0].y, slots[0].z));
        Assert.Equal((3f, 10f), (slots[1].x, slots[1].z));
        Assert.Equal(0.7f, Shader.GetGlobalFloat("_AmbientIntensity"));
    }

    [Fact]
    public void Draw_depth_eases_the_far_planes_and_fog_and_a_trigger_sparks_the_wheels()
    {
        Ride();
        Halt();
        // After 10.5 s the main, left and right cameras all have a far plane of 30, and the fog
        // runs from 10 to 30.
        Enter("DrawDepth");
        Seconds(10.5f);
        Assert.Equal((30f, 30f, 30f), (Get<Camera>("Main Camera").farClipPlane, Get<Camera>("Left Camera").farClipPlane,
            Get<Camera>("Right Camera").farClipPlane));
        Assert.Equal((10f, 30f), (RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
        Enter("Sparkles");
        Assert.True(Get<ParticleSystem>("WheelSparks").isPlaying);
    }

    [Fact]
    public void Looking_at_a_triggered_gaze_object_completes_it_and_disarms_the_death()
    {
        Ride();
        Halt();
        // The view is turned onto the gaze object before its trigger fires. The circle only
        // appears once the trigger is entered.
        Look(20, 0);
        var circle = Get<SpriteRenderer>("Circle");
        Assert.False(circle.enabled);
        Enter("GazeTrigger");
        Assert.True(circle.enabled);
        Assert.NotNull(Find("CircleComplete"));
        // With the look held, the circle shows Frame1 after 6 frames. By 14 frames the gaze object
        // is gone and the death trigger is disarmed, so entering it plays no hit sound.
        Frames(6);
        Assert.Equal("Frame1", circle.sprite.name);
        Frames(8);
        Assert.Null(Find("GazeObject"));
        Assert.True(Get<TriggerDeath>("Death").disarmed);
        Enter("Death");
        Assert.False(Get<AudioSource>("GameManager").isPlaying);
    }

    [Fact]
    public void A_hit_hurts_and_fades_back_and_a_second_hit_restarts_the_level()
    {
        Ride();
        Halt();
        var game = GameManager.instance;
        // The first hit plays the GameManager's sound and within 6 frames shows the fade box fully
        // opaque. Game time falls to 0.5 or below, and 326 frames in it is back to 1 with the fade
        // box off.
        Enter("Death");
        Assert.True(Get<AudioSource>("GameManager").isPlaying);
        Frames(6);
        var fade = Get<MeshRenderer>("Fadebox");
        Assert.True(fade.enabled);
        Assert.Equal(1f, fade.sharedMaterial.color.a);
        Frames(20);
        Assert.InRange(game.gameTimeScale, 0f, 0.5f);
        Frames(300);
        Assert.Equal(1f, game.gameTimeScale);
        Assert.False(fade.enabled);

        // The cart is moved off the trigger for a frame, so the next Enter is a new arrival. The
        // second hit keeps time slowed between 0.1 and 0.9 and reloads the level within a second.
        Find("Cart").position = new Vector3(0, 0, 20);
        Engine.Frame();
        Enter("Death");
        Frames(30);
        Assert.InRange(game.gameTimeScale, 0.1f, 0.9f);
        Seconds(1);
        Assert.NotSame(game, GameManager.instance);
    }

    [Fact]
    public void The_white_board_ends_the_ride_and_returns_to_the_intro()
    {
        Ride();
        Halt();
        var cartSound = Get<AudioSource>("Cart");
        // The white board trigger shows the board, and one frame later the cart's AudioSource has
        // been destroyed.
        Enter("WhiteBoardTrigger");
        Assert.NotNull(Find("WhiteBoard"));
        Engine.Frame();
        // Uses == rather than Assert.Null: the destroyed component is still a live reference, and
        // only Unity's overloaded equality reports it as null.
        Assert.True(cartSound == null);
        // During the ending, the back button opens no menu.
        Press(KeyCode.Escape);
        Assert.Null(Find("Menu"));
        // The board's _Alpha reaches 1 by 4.1 s. At 10.1 s the intro is still not loaded, and by
        // 11.1 s its tap prompt exists.
        Seconds(4.1f);
        Assert.Equal(1f, Get<MeshRenderer>("WhiteBoard").sharedMaterial.GetFloat("_Alpha"));
        Seconds(6);
        Assert.Null(Find("TapToStart"));
        Seconds(1);
        Assert.NotNull(Find("TapToStart"));
    }

    [Fact]
    public void The_ambience_sounds_turns_and_times_itself()
    {
        Game();
        var moving = Levels.Go("Moving", new Vector3(50, 0, 0));
        var movingSound = moving.AddComponent<AudioSource>();
        Levels.Add<MovingSound>(moving, "_clips", new[] { new AudioClip() }, "_radius", 5f);
        var crying = Levels.Go("Crying");
        var cry = crying.AddComponent<AudioSource>();
        Levels.Add<Crying>(crying, "_clips", new[] { new AudioClip() });
        var randomized = Levels.Go("Randomized");
        var random = randomized.AddComponent<AudioSource>();
        randomized.AddComponent<RandomizedAS>();
        var rotator = Levels.Add<SelfRotator>(Levels.Go("Rotator"), "_axis", Vector3.up, "_speed", 10f);
        Levels.Go("Timer").AddComponent<DestroyTimer>();
        var fps = Levels.Go("Fps").AddComponent<TextMesh>();
        fps.gameObject.AddComponent<FpsShower>();
        var follower = Levels.Go("Follower", new Vector3(0, 2, 0));
        Levels.Add<DoNotRotateMe>(follower, "_root", Find("Cart"));
        // A look of (10, -5) turns the main camera to 15 degrees pitch and 30 degrees yaw.
        Look(10, -5);
        Assert.Equal((15f, 30f), (Find("Main Camera").localEulerAngles.x, Find("Main Camera").localEulerAngles.y));
        // After 26 s every source is playing. The moving sound has left its start but stays within
        // its radius of 5. The rotator, at 10 degrees a second, has turned about 260 degrees
        // (checked as 255 to 265). The timer has removed its object, the FPS text reads 59 or 60,
        // the cart has moved, and the follower keeps the cart's z.
        Seconds(26);
        Assert.True(movingSound.isPlaying && cry.isPlaying && random.isPlaying);
        Assert.InRange(Vector3.Distance(moving.transform.position, new Vector3(50, 0, 0)), 0.01f, 5f);
        Assert.InRange(rotator.transform.localEulerAngles.y, 255f, 265f);
        Assert.Null(Find("Timer"));
        Assert.InRange(int.Parse(fps.text), 59, 60);
        Assert.True(Find("Cart").position.z > 1);
        Assert.Equal(Find("Cart").position.z, follower.transform.position.z, 4);
    }

    [Fact]
    public void Animation_events_play_their_sounds_and_effects()
    {
        Game();
        var pumpkinSounds = new AudioSource[7];
        // Seven sources, one for each of the events Play0 to Play6.
        for (int i = 0; i < 7; i++) pumpkinSounds[i] = Levels.Go("Pumpkin").AddComponent<AudioSource>();
        var pumpkins = Levels.Add<Pumpkins>(Levels.Go("Pumpkins"), "_pumpkins", pumpkinSounds).gameObject;
        var horse = Levels.Add<Horse>(Levels.Go("Horse"), "_clipJump", new AudioClip(), "_clipHorse", new AudioClip()).gameObject;
        var neigh = Levels.Go("Neigh", parent: horse.transform).AddComponent<AudioSource>();
        var dust = Levels.Go("Dust").AddComponent<ParticleSystem>();
        var spikes = Levels.Add<SpikesEvent>(Levels.Go("Spikes"), "_dust", dust).gameObject;
        var spark = Levels.Go("Spark");
        spark.AddComponent<ParticleSystem>();
        var sparkler = Levels.Add<Sparkles>(Levels.Go("Sparkler"), "_sparklesPlace", Levels.Go("Place", new Vector3(0, -1, 0)),
            "_sparklesPrefab", Engine.Prefab(spark)).gameObject;
        var tree = Levels.Go("Tree");
        var treeSound = tree.AddComponent<AudioSource>();
        var drop = new AudioClip();
        Levels.Add<TreeAnimationEvents>(tree, "_clipStart", new AudioClip(), "_clipDrop", drop);
        var zombie = Levels.Go("Zombie");
        var zombieAnimator = zombie.AddComponent<Animator>();
        zombie.AddComponent<ZombieIntroSide>();
        var zombieSpark = Levels.Go("ZombieSpark", parent: zombie.transform);
        var zombieSparks = zombieSpark.AddComponent<ParticleSystem>();
        var zombieSound = zombieSpark.AddComponent<AudioSource>();
        var crow = Levels.Go("Crow");
        crow.AddComponent<Animator>();
        var caw = crow.AddComponent<AudioSource>();
        crow.AddComponent<TriggerCrow>();
        // One frame runs so the new components are set up before the events arrive.
        Engine.Frame();

        // Each SendMessage calls the animation event's method by name, as a clip's event would.
        for (int i = 0; i < 7; i++) pumpkins.SendMessage("Play" + i);
        Assert.All(pumpkinSounds, s => Assert.True(s.isPlaying));
        horse.SendMessage("JumpSound");
        Assert.True(horse.GetComponent<AudioSource>().isPlaying);
        horse.SendMessage("HorseSound");
        Assert.True(neigh.isPlaying);
        horse.SendMessage("DestroySelf");
        // The dust is stopped until HitGround plays it. The horse's DestroySelf shows only in the
        // final check that Horse is gone.
        Assert.False(dust.isPlaying);
        spikes.SendMessage("HitGround");
        Assert.True(dust.isPlaying);
        // EnableSparkles puts an instance of the spark prefab under the sparkler at the place's
        // height, y = -1. DisableSparkles detaches that instance and stops it.
        sparkler.SendMessage("EnableSparkles");
        var sparks = Find("Spark");
        Assert.Equal((sparkler.transform, -1f), (sparks.parent, sparks.position.y));
        sparkler.SendMessage("DisableSparkles");
        Assert.Null(sparks.parent);
        Assert.False(sparks.GetComponent<ParticleSystem>().isPlaying);
        // After StartDropping, Drop plays the drop clip through the tree's own source.
        tree.SendMessage("StartDropping");
        tree.SendMessage("Drop");
        Assert.True(treeSound.isPlaying);
        Assert.Same(drop, treeSound.clip);
        crow.SendMessage("Bark");
        Assert.True(caw.isPlaying);
        Assert.False(zombieSparks.isPlaying);
        // Each Spark plays the zombie's sparks and sound, and the sparks stop within 1.1 s. Only
        // the second Spark sets the animator's end flag.
        zombie.SendMessage("Spark");
        Assert.True(zombieSparks.isPlaying && zombieSound.isPlaying);
        Seconds(1.1f);
        Assert.False(zombieSparks.isPlaying);
        Assert.False(zombieAnimator.GetBool("end"));
        zombie.SendMessage("Spark");
        Seconds(1.1f);
        Assert.True(zombieAnimator.GetBool("end"));
        Assert.Null(Find("Horse"));
    }
}
