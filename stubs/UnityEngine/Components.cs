// Stand-in of the Unity engine's components and assets that the game's scripts use (Animator,
// ParticleSystem, Rigidbody, colliders, Renderer, Sprite, AudioClip, AudioSource): they keep state,
// and nothing is drawn, simulated or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A trigger enters the state of the same name with a capital first letter; a state
    /// defined through EngineHost.AddState lasts its length, then the animator goes back to its
    /// entry state and sends the state's end message to its object.</summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, (float length, string endMessage)> states = new Dictionary<string, (float, string)>();
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string state;
        private float stateEnd;

        public void SetTrigger(string name)
        {
            state = char.ToUpperInvariant(name[0]) + name.Substring(1);
            stateEnd = Time.time + (states.TryGetValue(state, out var s) ? s.length : float.PositiveInfinity);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state ?? "Idle");
        }

        internal void Tick()
        {
            if (state != null && Time.time >= stateEnd)
            {
                string ended = state;
                state = null;
                string message = states[ended].endMessage;
                if (message != null)
                {
                    gameObject.SendMessage(message);
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    /// <summary>Plays for its duration in scaled time.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        private float end = -1f;

        public void Play()
        {
            end = Time.time + duration;
        }

        public bool isPlaying => Time.time < end;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        // An impulse changes the velocity by force / mass.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Material
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>A blank placeholder of the art.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank clip: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>Makes no sound: it plays until the clip's length has passed, in real time, unless
    /// it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool loop;
        public float pitch = 1f;
        private float started = -1f;

        public void Play()
        {
            started = clip == null ? -1f : EngineHost.unscaledTime;
        }

        public void Pause()
        {
            started = -1f;
        }

        public bool isPlaying => started >= 0 && (loop || EngineHost.unscaledTime < started + clip.length);
    }
}
