using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's levels as the player would: frames, input, the cart entering a trigger.
static class Play
{
    public static void Frames(int count)
    {
        // Each frame advances the engine by one fixed step.
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Truncates to whole frames, which is why tests add about a tenth of a second to land past a
    /// boundary.
    /// </summary>
    public static void Seconds(float seconds) => Frames((int)(seconds / Engine.frameTime));

    public static void Tap()
    {
        // Held for one frame and released on the next, so both edges of the tap are seen.
        Input.Hold(true);
        Engine.Frame();
        Input.Hold(false);
        Engine.Frame();
    }

    public static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    public static void Look(float x, float y)
    {
        Input.Move(x, y);
        Engine.Frame();
    }

    // level 1 started, in the mode that the intro set
    public static void Game(GameMode.Mode mode = GameMode.Mode.modeOne)
    {
        Levels.Start();
        // The intro needs one frame before GMode.instance can take the mode.
        Engine.Frame();
        GMode.instance.gmode = mode;
        Application.LoadLevel(1);
        // Two frames let the load finish and the new level's objects start.
        Frames(2);
    }

    // level 1 past the countdown's GO
    public static void Ride()
    {
        Game();
        Seconds(18.2f);
    }

    // the ride clip stopped, so that the cart stays where a test puts it
    public static void Halt() => Get<Animator>("Cart").SetBool("can_move", false);

    // the cart moved onto the trigger
    public static void Enter(string trigger)
    {
        // One frame lets the trigger see the cart.
        Find("Cart").position = Find(trigger).position;
        Engine.Frame();
    }

    /// <summary>
    /// Returns null for a missing object. Get fails instead.
    /// </summary>
    public static Transform Find(string name) => GameObject.Find(name)?.transform;
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
