// Stand-in for Unity's built-in components. Nothing is drawn or heard: each records what the scripts set
// (animator parameters and triggers, the clips played, particle play state, camera and renderer settings).
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Avatar : Object { }

    public class Animator : Behaviour
    {
        public Avatar avatar;
        public float speed = 1f;
        /* parameters by name; Triggers lists every trigger set, in order */
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public List<string> Triggers = new List<string>();
        public string PlayedState;

        /// <summary>
        /// A trigger stays true until ResetTrigger, unlike Unity, where a transition consumes it;
        /// Triggers keeps every call.
        /// </summary>
        public void SetTrigger(string name) { Parameters[name] = true; Triggers.Add(name); }
        public void ResetTrigger(string name) { Parameters[name] = false; }
        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        public void SetFloat(string name, float value) { Parameters[name] = value; }
        public void Play(string stateName) { PlayedState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { PlayedState = stateName; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string PlayedClip;
        public bool isPlaying { get { return PlayedClip != null; } }
        /// <summary>
        /// With no clip set, this still returns true and records an empty name, unlike Unity, which
        /// returns false when there is nothing to play.
        /// </summary>
        public bool Play() { PlayedClip = clip != null ? clip.name : ""; return true; }
        public bool Play(string animation) { PlayedClip = animation; return true; }
        public void Stop() { PlayedClip = null; }
    }
    public class AnimationClip : Object { }

    public class AudioSource : Behaviour
    {
        /* every clip any source played, in order */
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public bool loop;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Stop or Pause, unlike Unity, where a clip that doesn't loop
        /// ends by itself; volume and pitch are ignored.
        /// </summary>
        public void Play() { if (clip != null) { isPlaying = true; Played.Add(clip.name); } }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 1f;
        public int PlayCount;
        private bool _playing;
        private float _started;

        /* one that doesn't loop stops by itself after its duration, as in Unity */
        public bool isPlaying { get { return _playing && (loop || Time.time < _started + duration); } }
        /// <summary>
        /// Reports one particle while playing and none otherwise, unlike Unity, which counts the
        /// live particles.
        /// </summary>
        public int particleCount { get { return isPlaying ? 1 : 0; } }

        public void Play()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) { p._playing = true; p._started = Time.time; p.PlayCount++; }
        }
        public void Stop()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p._playing = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public bool receiveShadows = true;
        /// <summary>
        /// A unit box at the transform's position, unlike Unity, whose bounds enclose the mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public LightType type = LightType.Directional;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 1f;
        public bool orthographic;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        private float Aspect { get { return (float)Screen.width / Screen.height; } }
        private float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        /* x and y from 0 to 1 across the view, z the depth in front of the camera */
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            if (Math.Abs(h) < 1e-6f) h = 1e-6f;
            return new Vector3(0.5f + local.x / (2 * h * Aspect), 0.5f + local.y / (2 * h), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            Vector3 local = new Vector3((v.x - 0.5f) * 2 * h * Aspect, (v.y - 0.5f) * 2 * h, v.z);
            return transform.position + transform.rotation * local;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }
    }
}
