// A stand-in for the Unity engine, not the engine: its renderers, audio, animators and 2D physics
// components. They render and play nothing; they keep the state that the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public int oneShots { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            oneShots++;
        }
    }

    /// <summary>
    /// An ordered list of states, each a name and a length in seconds.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly (string name, float length)[] states;

        public RuntimeAnimatorController(params (string name, float length)[] states)
        {
            this.states = states;
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    /// <summary>
    /// Setting a controller puts it in its first state; when a state's length has passed it moves to
    /// the next, and the last one stays.
    /// </summary>
    public class Animator : Behaviour
    {
        private RuntimeAnimatorController controller;
        private int state;
        private float time;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                state = 0;
                time = 0;
            }
        }

        public string stateName { get { return controller?.states[state].name; } }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }

        internal void Advance(float deltaTime)
        {
            if(controller == null || state == controller.states.Length - 1) return;
            time += deltaTime;
            if(time >= controller.states[state].length - 0.0001f)
            {
                time = 0;
                state++;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
    }

    /// <summary>
    /// Every collider is a trigger circle of this radius around its object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }
}
