/*
 * Checks the rules the jobs rest on. These cover the light system's slot order, light and ambient
 * triggers, animated and moving scares, fake HDR, rain stages, the death and gaze rules, the cart
 * controller's ride events, and pausing. Each test starts level 1 with Game() or Ride(), then
 * builds extra objects with Levels.Go, Levels.Trigger and Levels.Add. It fires them either by
 * moving the cart onto a trigger with Enter or by calling TriggerSelf directly. Results are read
 * back from shader globals, animator states, audio sources and the GameManager.
 */
using UnityEngine;
using Xunit;
using static Play;

// The rules and branches that the jobs rest on, grouped by part.
public class RuleTests
{
    /// <summary>
    /// Reads one of the light positions that the light system writes to the shaders.
    /// </summary>
    static Vector4 Slot(int i) => Shader.GetGlobalVectorArray("_LightPositions")[i];

    /// <summary>
    /// Each light sits on its own object at its own x, so a slot's x shows which light holds it.
    /// </summary>
    static LightSource Light(string name, float x) => Levels.Go(name, new Vector3(x, 0, 0)).AddComponent<LightSource>();

    [Fact]
    public void Lights_take_the_three_slots_in_turn_and_skip_the_fixed_one_after_wrapping()
    {
        Game();
        var lights = LightSystem.instance;
        // Kept takes slot 0 first, and the Fix trigger then marks it as the fixed light. B and C
        // fill slots 1 and 2. D and E then wrap round to slots 1 and 2, skipping slot 0 because
        // Kept is fixed.
        var kept = Light("Kept", 100);
        lights.EnableLight(kept);
        Levels.Add<TriggerLightFix>(Levels.Trigger("Fix", -20), "_lightSourceToFix", kept);
        Enter("Fix");
        lights.EnableLight(Light("B", 200));
        lights.EnableLight(Light("C", 300));
        Assert.Equal((100f, 200f, 300f), (Slot(0).x, Slot(1).x, Slot(2).x));
        lights.EnableLight(Light("D", 400));
        lights.EnableLight(Light("E", 500));
        Assert.Equal((100f, 400f, 500f), (Slot(0).x, Slot(1).x, Slot(2).x));
        // Enabling Kept again takes no slot, so E stays in slot 2.
        lights.EnableLight(kept);
        Assert.Equal(500f, Slot(2).x);
    }

    [Fact]
    public void Light_triggers_fade_out_flicker_and_blend_to_a_colour()
    {
        Game();
        var lamp = Get<LightSource>("Light0");
        Levels.Add<TriggerLightDisable>(Levels.Trigger("Off", -20), "_lightSource", lamp);
        // Light0 fades to 0 within 1.1 s of the cart entering the off trigger.
        Enter("Off");
        Seconds(1.1f);
        Assert.Equal(0f, lamp.intensity);

        var unstable = Get<LightSource>("Light1");
        // With an amplitude of 0.5, the unstable light dips below 0.8 within two frames and rises
        // above 1.2 within the next second.
        Levels.Add<UnstableLight>(unstable.gameObject, "_distanceAmplitude", 0.5f);
        Frames(2);
        Assert.True(unstable.intensity < 0.8f);
        Seconds(1);
        Assert.True(unstable.intensity > 1.2f);

        var hdr = Levels.Go("HDR");
        hdr.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        var fakeHDR = hdr.AddComponent<FakeHDR>();
        // The colour trigger blends both the fake HDR material and the lamp to red within 101
        // frames.
        Levels.Add<TriggerHDRColor>(Levels.Trigger("Colour", -40), "_hdr", fakeHDR, "_targetCol", Color.red, "_lightSource", lamp);
        Engine.Frame();
        Enter("Colour");
        Frames(101);
        Assert.Equal(Color.red, hdr.GetComponent<MeshRenderer>().sharedMaterial.color);
        Assert.Equal(Color.red, lamp.color);
    }

    [Fact]
    public void The_ambient_rises_and_thunder_flashes_and_returns()
    {
        Game();
        Levels.Trigger("White", -20).AddComponent<TriggerAmbientColor>();
        Enter("White");
        // Within 4.1 s the ambient climbs to 5000. The trigger is then destroyed and the ambient
        // reset to 0.7, so the thunder starts from a known value.
        Seconds(4.1f);
        Assert.Equal(5000f, LightSystem.instance.ambient);
        Object.Destroy(GameObject.Find("White"));
        Engine.Frame();
        LightSystem.instance.ambient = 0.7f;
        var thunder = Levels.Go("Thunder");
        var thunderSound = thunder.AddComponent<AudioSource>();
        var second = new AudioClip();
        var flash = Levels.Add<TriggerThunder>(thunder, "_clipsThunder", new[] { new AudioClip(), second });
        Engine.Frame();
        // TriggerSelf fires the thunder without the cart. At 10 frames the ambient flashes to 4,
        // and at 21 frames it is back at 0.7, with the second of the two clips playing.
        flash.TriggerSelf();
        Frames(10);
        Assert.Equal(4f, LightSystem.instance.ambient);
        Frames(11);
        Assert.Equal(0.7f, LightSystem.instance.ambient);
        Assert.True(thunderSound.isPlaying);
        Assert.Same(second, thunderSound.clip);

        var sky = Levels.Go("Sky", new Vector3(0, 50, 0));
        var skySound = sky.AddComponent<AudioSource>();
        // Lighting fires by itself: within 8.1 s the sky source plays, the ambient is above 0.7,
        // and the sky object has moved, by at most 30.
        Levels.Add<Lighting>(Levels.Go("Lighting"), "_lightedColor", 3f, "_thunders", new[] { new AudioClip() }, "_thunderAs", skySound);
        Seconds(8.1f);
        Assert.True(skySound.isPlaying);
        Assert.True(LightSystem.instance.ambient > 0.7f);
        Assert.InRange(Vector3.Distance(sky.transform.position, new Vector3(0, 50, 0)), 0.01f, 30f);
    }

    [Fact]
    public void Animated_scares_play_their_states_and_toggles_switch()
    {
        Game();
        float z = 0;
        // Builds a scare: an object with a source, an animator and the trigger T. A TriggerTrigger
        // forwards to T, and each call places it 10 lower than the last, from -10 to -50.
        Animator Scare<T>(string name) where T : Trigger, new()
        {
            var go = Levels.Go(name);
            go.AddComponent<AudioSource>();
            var animator = go.AddComponent<Animator>();
            Levels.Add<TriggerTrigger>(Levels.Trigger(name + "Trigger", z -= 10), "_triggerToTrigger", go.AddComponent<T>());
            return animator;
        }
        var animation = Scare<TriggerAnimation>("Animation");
        var octopus = Scare<TriggerOctopus>("Octopus");
        var tree = Scare<TriggerTree>("Tree");
        var saws = Scare<TriggerSaws>("Saws");
        var crow = Scare<TriggerCrow>("Crow");
        var part = Levels.Go("TrackPart");
        var toggler = part.AddComponent<TriggerTrackToggler>();
        var honk = Levels.Go("Honk");
        var horn = honk.AddComponent<AudioSource>();
        var second = new AudioClip();
        var honker = Levels.Add<TriggerTrainHonk>(honk, "_clips", new[] { new AudioClip(), second });
        Engine.Frame();
        foreach (var name in new[] { "Animation", "Octopus", "Tree", "Saws", "Crow" }) Enter(name + "Trigger");
        // The animation, octopus and crow scares play Action, the tree plays Safe and the saws
        // Unsafe. Firing the saws again flips them to Safe.
        Assert.Equal(("Action", "Action", "Safe", "Unsafe", "Action"), (animation.state, octopus.state, tree.state, saws.state, crow.state));
        Get<TriggerSaws>("Saws").TriggerSelf();
        Assert.Equal("Safe", saws.state);
        // The toggler deactivates its own object on the first call, so Find no longer sees it, and
        // reactivates it on the second.
        toggler.TriggerSelf();
        Assert.Null(Find("TrackPart"));
        toggler.TriggerSelf();
        Assert.True(part.activeSelf);
        // After two honks the horn is playing the second clip.
        honker.TriggerSelf();
        honker.TriggerSelf();
        Assert.True(horn.isPlaying);
        Assert.Same(second, horn.clip);

        Ride();
        // The scream fires on the first entry. After the cart leaves for a frame and enters again,
        // the scream is not playing.
        Enter("ScreamTrigger");
        Find("Cart").position = new Vector3(0, 0, 20);
        Engine.Frame();
        Enter("ScreamTrigger");
        Assert.False(Get<AudioSource>("Scream").isPlaying);
    }

    [Fact]
    public void Moving_scares_fly_rise_and_move_the_camera_and_back()
    {
        Game();
        var bat = Levels.Go("Bat");
        var batAnimator = bat.AddComponent<Animator>();
        var wings = Levels.Go("Wings", parent: bat.transform).AddComponent<AudioSource>();
        Levels.Go("direction", new Vector3(0, 0, 1), bat.transform);
        var flight = bat.AddComponent<TriggerBat>();
        var zombie = Levels.Go("Zombie", new Vector3(5, 0, 0));
        zombie.AddComponent<Animator>();
        Levels.Go("Groan", parent: zombie.transform).AddComponent<AudioSource>();
        var lift = zombie.AddComponent<ZombieLift>();
        var camera = Find("Main Camera");
        var crouch = camera.gameObject.AddComponent<CameraCrouch>();
        var dodge = camera.gameObject.AddComponent<CameraDodge>();
        Engine.Frame();
        // One frame after it is added, ZombieLift has lowered the zombie to y = -4.
        Assert.Equal(-4f, zombie.transform.position.y);

        // The bat's active flag is set at once, but the bat stays at z = 0 for 1.9 s. By 2.9 s it
        // has moved toward its direction child with the wings sounding, and the zombie has risen
        // to 0. By 5.1 s the bat is destroyed.
        flight.TriggerSelf();
        lift.TriggerSelf();
        Assert.True(batAnimator.GetBool("active"));
        Seconds(1.9f);
        Assert.Equal(0f, bat.transform.position.z);
        Seconds(1);
        Assert.True(bat.transform.position.z > 0);
        Assert.Equal(0f, zombie.transform.position.y);
        Assert.True(wings.isPlaying);
        Seconds(2.2f);
        Assert.Null(Find("Bat"));

        var cart = Find("Cart");
        // By 1.1 s the camera sits 0.75 above and 0.35 to the right of the cart, and the cart is
        // at y = -0.55. The sideways offset is back to 0 three seconds later, and the cart's y
        // seven seconds after that.
        crouch.TriggerSelf();
        dodge.TriggerSelf();
        Seconds(1.1f);
        Assert.Equal(0.75f, camera.position.y - cart.position.y, 3);
        Assert.Equal(0.35f, camera.position.x - cart.position.x, 3);
        Assert.Equal(-0.55f, Find("Cart").position.y, 3);
        Seconds(3);
        Assert.Equal(0f, camera.position.x - cart.position.x, 3);
        Seconds(7);
        Assert.Equal(0f, Find("Cart").position.y, 3);
    }

    [Fact]
    public void Fake_HDR_fades_out_then_in_the_next_time()
    {
        Game();
        var hdr = Levels.Go("HDR");
        var renderer = hdr.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material();
        var fakeHDR = hdr.AddComponent<FakeHDR>();
        Engine.Frame();
        // The first trigger disables the renderer within 1.1 s. The second enables it with _Alpha
        // 0, which climbs back to 1 over 30 frames.
        fakeHDR.TriggerSelf();
        Seconds(1.1f);
        Assert.False(renderer.enabled);
        fakeHDR.TriggerSelf();
        Assert.True(renderer.enabled);
        Assert.Equal(0f, renderer.sharedMaterial.GetFloat("_Alpha"));
        Frames(30);
        Assert.Equal(1f, renderer.sharedMaterial.GetFloat("_Alpha"));
    }

    [Fact]
    public void Rain_goes_through_its_stages_destroyers_remove_and_time_scale_eases()
    {
        Game();
        var rain = Levels.Go("Rain");
        var rainParticles = rain.AddComponent<ParticleSystem>();
        var rainSound = rain.AddComponent<AudioSource>();
        var drops = Levels.Go("Drops", parent: rain.transform).AddComponent<ParticleSystem>();
        var stars = Levels.Go("Stars").AddComponent<ParticleSystem>();
        // Five triggers for stages -1 to 3, each at -20 - 5 × stage: -15 for stage -1 through -35
        // for stage 3.
        for (int stage = -1; stage <= 3; stage++)
            Levels.Add<TriggerRain>(Levels.Trigger("Rain" + stage, -20 - 5 * stage), "_rain", rain.transform, "_starsPart", stars, "_number", stage);
        Engine.Frame();
        Assert.False(stars.isPlaying);
        // The stages in order: -1 starts the rain sound and 0 parents the rain to the cart. 1
        // leaves the drops stopped and 2 starts them. 3 stops the drops, rain particles and sound,
        // and starts the stars.
        Enter("Rain-1");
        Assert.True(rainSound.isPlaying);
        Enter("Rain0");
        Assert.Same(Find("Cart"), rain.transform.parent);
        Enter("Rain1");
        Assert.False(drops.isPlaying);
        Enter("Rain2");
        Assert.True(drops.isPlaying);
        Enter("Rain3");
        Assert.False(drops.isPlaying || rainParticles.isPlaying || rainSound.isPlaying);
        Assert.True(stars.isPlaying);

        var doomed = Levels.Go("Doomed");
        Levels.Add<TriggerObjectDestroyer>(Levels.Trigger("Destroyer", -60), "_toDestroy", new[] { doomed });
        Enter("Destroyer");
        Assert.Null(Find("Doomed"));

        Levels.Add<TriggerTimeScaleSet>(Levels.Trigger("Slow", -70), "_timeScale", 0.5f);
        Levels.Add<TriggerTimeScaleSet>(Levels.Trigger("Normal", -80), "_timeScale", 1f);
        // Slow eases game time to 0.5 within 3 s, and Time.timeScale follows. Normal eases it back
        // to 1 and also leaves the main camera's white board inactive.
        Enter("Slow");
        Seconds(3);
        Assert.Equal(0.5f, GameManager.instance.gameTimeScale);
        Assert.Equal(0.5f, Time.timeScale);
        var board = Find("Main Camera").FindChild("WhiteBoard").gameObject;
        board.SetActive(true);
        Enter("Normal");
        Seconds(3);
        Assert.Equal(1f, GameManager.instance.gameTimeScale);
        Assert.False(board.activeSelf);
    }

    [Fact]
    public void An_insta_kill_restarts_at_once_and_a_failed_gaze_fires_its_fail_triggers()
    {
        Game();
        var game = GameManager.instance;
        Levels.Add<TriggerDeath>(Levels.Trigger("Kill", -20), "_instaKill", true);
        Enter("Kill");
        Seconds(1);
        Assert.NotSame(game, GameManager.instance);

        // The gaze object's fail triggers are set to the scream. Entering the gaze trigger and
        // then the death plays the hit sound and fires the scream, and the gaze object is gone one
        // frame later.
        Get<GazeObject>("GazeObject").SetField("_triggerFail", new Trigger[] { Get<TriggerAudio>("Scream") });
        Enter("GazeTrigger");
        Enter("Death");
        Assert.True(Get<AudioSource>("GameManager").isPlaying);
        Assert.True(Get<AudioSource>("Scream").isPlaying);
        Engine.Frame();
        Assert.Null(Find("GazeObject"));
    }

    [Fact]
    public void The_ride_events_fire_triggers_in_order_and_show_and_hide_track_parts_and_speed_triggers_set_the_speed()
    {
        Game();
        var first = Levels.Go("First").AddComponent<TriggerTrackToggler>();
        var second = Levels.Go("Second").AddComponent<TriggerTrackToggler>();
        var controller = Get<CartController>("Cart");
        // Each TriggerSomething fires the next trigger in _triggers: the first call switches off
        // First, and the second switches off Second.
        controller.SetField("_triggers", new Trigger[] { first, second });
        var cart = controller.gameObject;
        cart.SendMessage("TriggerSomething");
        Assert.Equal((false, true), (first.gameObject.activeSelf, second.gameObject.activeSelf));
        cart.SendMessage("TriggerSomething");
        Assert.False(second.gameObject.activeSelf);
        // EnableTrackPart and DisableTrackPart take the part's transform and set its object active
        // or inactive.
        cart.SendMessage("EnableTrackPart", first.transform);
        Assert.True(first.gameObject.activeSelf);
        cart.SendMessage("DisableTrackPart", first.transform);
        Assert.False(first.gameObject.activeSelf);

        Levels.Add<TriggerSpeed>(Levels.Trigger("Speed", -20), "_cartController", controller, "_speedToSet", 0.7f);
        Enter("Speed");
        Assert.Equal(0.7f, controller.baseSpeed);
    }

    [Fact]
    public void Pausing_skips_an_empty_sound_slot()
    {
        Ride();
        var scream = Get<AudioSource>("Scream");
        // With a null first slot, pausing still pauses the scream and resuming plays it again,
        // each on the press's own frame.
        Get<AudioSourcesController>("AudioSourcesController").SetField("_sfx", new AudioSource[] { null, scream });
        scream.Play();
        Press(KeyCode.Escape);
        Assert.False(scream.isPlaying);
        Press(KeyCode.Escape);
        Assert.True(scream.isPlaying);
    }
}
