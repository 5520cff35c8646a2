// A stand-in for the Unity engine, not the engine (see README.md): the frame loop and level list that the host drives,
// time, input, the application and the engine's global settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> _routines = new List<Routine>();
        static Action[] _levels;
        internal static int levelToLoad = -1;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public bool done;
        }

        // Starts afresh with the build's level list and loads level 0.
        public static void Start(params Action[] levels)
        {
            _levels = levels;
            foreach (var go in objects.ToList()) Kill(go);
            invokes.Clear();
            _routines.Clear();
            toDestroy.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Load(0);
        }

        // A prefab stays out of the level and gets no messages until it is cloned.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Frame()
        {
            // Each frame advances a fixed sixtieth of a second times timeScale; Unity measures the
            // real time since the last frame.
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            var live = objects.ToList();
            foreach (var b in Behaviours(live).Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (var b in Behaviours(live).Where(b => !b.started && b.enabled))
            {
                b.started = true;
                b.Send("Start");
            }
            Physics.Step();
            foreach (var b in Behaviours(live).Where(b => b.started && b.enabled)) b.Send("Update");
            var due = invokes.FindAll(i => i.time <= Time.time);
            invokes.RemoveAll(i => i.time <= Time.time);
            foreach (var (owner, method, _) in due)
                if (owner) owner.Send(method);
            Resume(r => !(r.body.Current is WaitForEndOfFrame) && Time.time >= r.until);
            Resume(r => r.body.Current is WaitForEndOfFrame);
            foreach (var o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            if (levelToLoad >= 0) Load(levelToLoad);
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> gos)
        {
            foreach (var go in gos)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b && go.activeInHierarchy) yield return b;
        }

        // Runs at once up to the first yield.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            _routines.Add(r);
            Step(r);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (var r in _routines.Where(r => r.owner == owner)) r.done = true;
        }

        static void Step(Routine r)
        {
            try
            {
                r.done |= !r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                r.done = true;
            }
            if (r.body.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        // A coroutine ends with its component, destroyed or on an inactive object.
        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in _routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
                if (!r.done && ready(r)) Step(r);
            }
            _routines.RemoveAll(r => r.done);
        }

        static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                foreach (var c in go.components) c.destroyed = true;
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        // Every object not kept by DontDestroyOnLoad goes; the level is built from the list.
        static void Load(int index)
        {
            levelToLoad = -1;
            foreach (var go in objects.ToList())
                if (!go.transform.root.gameObject.kept) Kill(go);
            _levels[index]();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { UpArrow, DownArrow, Escape }

    // The host hands in what the player does; a button is down only in the frame it is pressed, up only in the one it is released.
    public static class Input
    {
        static bool _held, _now, _before;
        static HashSet<KeyCode> _pressed = new HashSet<KeyCode>(), _keys = new HashSet<KeyCode>();
        static float _moveX, _moveY, _axisX, _axisY;

        public static void Hold(bool down) => _held = down;
        public static void Press(KeyCode key) => _pressed.Add(key);

        public static void Move(float x, float y)
        {
            _moveX += x;
            _moveY += y;
        }

        internal static void NextFrame()
        {
            _before = _now;
            _now = _held;
            (_keys, _pressed) = (_pressed, _keys);
            _pressed.Clear();
            (_axisX, _axisY, _moveX, _moveY) = (_moveX, _moveY, 0, 0);
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && _now && !_before;
        public static bool GetMouseButtonUp(int button) => button == 0 && !_now && _before;
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);
        /// <summary>
        /// Any name but Mouse X and Mouse Y reads 0 here, where Unity throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? _axisX : axisName == "Mouse Y" ? _axisY : 0;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always LinuxPlayer here; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // Loads at the end of the frame; the last load asked for wins.
        public static void LoadLevel(int index) => Engine.levelToLoad = index;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here; Unity gives the current screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1, fogStartDistance, fogEndDistance = 300;
    }

    // Global shader values are kept, so that they can be read back.
    public static class Shader
    {
        static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();
        public static void SetGlobalFloat(string name, float value) => _globals[name] = value;
        public static void SetGlobalFloatArray(string name, float[] values) => _globals[name] = values;
        public static void SetGlobalVectorArray(string name, Vector4[] values) => _globals[name] = values;
        public static float GetGlobalFloat(string name) => _globals.TryGetValue(name, out var v) ? (float)v : 0;
        public static float[] GetGlobalFloatArray(string name) => _globals.TryGetValue(name, out var v) ? (float[])v : null;
        public static Vector4[] GetGlobalVectorArray(string name) => _globals.TryGetValue(name, out var v) ? (Vector4[])v : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Editor drawing: does nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class WaitForEndOfFrame { }

    // Scaled time.
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
