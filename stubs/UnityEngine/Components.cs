// Stand-in for the Unity engine (not Unity's code): renderers, camera, audio, particles and the
// Animator. Nothing is drawn or heard; each keeps the state that the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        /// <summary>Read before any is set, a renderer gets a material of its own.</summary>
        public Material material
        {
            get { return sharedMaterial ?? (sharedMaterial = new Material { name = name + " (Instance)" }); }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        /// <summary>How many one-shot clips this source has played.</summary>
        public int oneShots { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots++; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots++; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>The time the system was last simulated to.</summary>
        public float time { get; private set; }

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Simulate(float t) { time = t; }
    }

    /// <summary>There is no state machine: no state is ever current.</summary>
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get { return 0f; } }
        public bool IsName(string name) { return false; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
                hash = hash * 31 + c;
            return hash;
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object value) && value is bool on && on; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(StringToHash(name), out object value) && value is float f ? f : 0f; }
        public void SetTrigger(string name) { SetBool(name, true); }
        public void ResetTrigger(string name) { SetBool(name, false); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}
