// A stand-in for the Unity engine, not the engine (see README.md): cameras, renderers, sound, animation and particles.
// Nothing is drawn or heard: art is a blank placeholder, and these keep only the state that scripts set and read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        // The active camera tagged "MainCamera".
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        public Material sharedMaterial;
        public Material[] materials => new[] { sharedMaterial };
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out var v) ? v : 0;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object { }

    // Clips are blank: a source plays from Play until Stop or Pause.
    public class AudioSource : Behaviour
    {
        bool _paused;
        public AudioClip clip;
        public float pitch = 1, volume = 1, minDistance = 1, spatialBlend;
        public bool loop, playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            _paused = false;
        }

        public void Stop() => isPlaying = _paused = false;

        public void Pause()
        {
            _paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= _paused;
            _paused = false;
        }
    }

    // Keeps the state played and the parameters; the clips themselves are art.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public float speed = 1;
        public string state { get; private set; }

        public void Play(string stateName, int layer = -1) => state = stateName;
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out var v) && v;
    }

    // Plays from the start until stopped.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    // A parameter never set reads false and 0.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}
