// Stand-in for the Unity engine: the components the scripts use (colliders, bodies, animation, sound, camera).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // A sphere around the object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    // Walks on a flat ground at y = 0: a move that would take it from above the ground to below
    // stops on it. Something already below the ground keeps falling.
    public sealed class CharacterController : Collider
    {
        float fallSpeed;

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            bool above = p.y >= 0;
            p += motion;
            if (above && p.y < 0)
            {
                p.y = 0;
                fallSpeed = 0;
            }
            transform.position = p;
        }

        // speed is in units per second; its y is ignored and gravity is added.
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed -= 9.81f * Time.deltaTime;
            Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
            return transform.position.y == 0;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    // Moved by its velocity in each frame's physics step; its mass is 1.
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public sealed class AnimationState
    {
        public string name;
        public bool enabled;
        public float time;
        public float length = 1;
        public int layer;
        public float weight;
        public WrapMode wrapMode;
    }

    // Clips are blank placeholders of one second, made when first named.
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

        // Starts the clip unless it is playing already, and stops the others on its layer.
        public bool Play(string name)
        {
            AnimationState s = this[name];
            foreach (AnimationState o in states.Values)
                if (o != s && o.layer == s.layer) Stop(o.name);
            if (!s.enabled)
            {
                s.enabled = true;
                s.time = 0;
            }
            s.weight = 1;
            return true;
        }

        // The placeholder clips have nothing to blend, so a cross-fade is a play.
        public void CrossFade(string name) { Play(name); }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            s.enabled = false;
            s.time = 0;
        }

        public bool IsPlaying(string name) { return this[name].enabled; }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += deltaTime;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.time < s.length - 1e-4f) continue;
                if (mode == WrapMode.Loop) s.time -= s.length;
                else Stop(s.name);
            }
        }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Engine.sounds.Add(clip == null ? "(no clip)" : clip.name); }
        public void PlayOneShot(AudioClip clip) { Engine.sounds.Add(clip.name); }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public sealed class Projector : Behaviour
    {
        public float nearClipPlane = 0.1f;
    }

    public sealed class Light : Behaviour { }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        Matrix4x4? projection;

        // A perspective at the screen's aspect until a script sets one.
        public Matrix4x4 projectionMatrix
        {
            get { return projection ?? Matrix4x4.Perspective(fieldOfView, (float)Screen.width / Screen.height, nearClipPlane, farClipPlane); }
            set { projection = value; }
        }

        // Camera space looks down -z, as in Unity.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public sealed class GUIStyle { }
}
