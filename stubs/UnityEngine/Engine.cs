// A stand-in for the Unity engine, not the engine: its step, for the host that plays the engine's
// part. It calls the behaviours' lifecycle methods, moves bodies, sends triggers, runs invokes and
// coroutines and advances animators.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private class Timer
        {
            public MonoBehaviour owner;
            public float left;
            public Action run;
        }

        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Adds a scene to the build list; its place in the list is its build index.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            SceneManager.AddScene(name, build);
        }

        /// <summary>
        /// Each tick calls FixedUpdate exactly once, before Update. In Unity, FixedUpdate runs on
        /// its own fixed timestep, zero or more times per frame.
        /// </summary>
        public static void Tick()
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach(var b in behaviours)
            {
                if(!b.started && Alive(b.gameObject))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach(var b in behaviours)
            {
                if(Alive(b.gameObject)) Call(b, "FixedUpdate");
            }
            foreach(var b in behaviours)
            {
                if(Alive(b.gameObject)) Call(b, "Update");
            }
            Physics();
            foreach(var timer in timers.ToArray())
            {
                timer.left -= Time.deltaTime;
                bool gone = timer.owner.gameObject.destroyed;
                if(gone || timer.left < 0.0001f)
                {
                    timers.Remove(timer);
                    if(!gone) timer.run();
                }
            }
            foreach(var animator in Object.FindObjectsOfType<Animator>())
            {
                animator.Advance(Time.deltaTime);
            }
        }

        /// <summary>
        /// A collider whose body is not simulated takes no part, so a pair touches anew (enter, then
        /// stay) once it is simulated again.
        /// </summary>
        private static void Physics()
        {
            foreach(var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if(rb.simulated)
                {
                    rb.transform.position += new Vector3(rb.velocity.x * Time.deltaTime, rb.velocity.y * Time.deltaTime, 0);
                }
            }
            var colliders = Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.gameObject.GetComponents<Rigidbody2D>().All(rb => rb.simulated)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for(int i = 0; i < colliders.Length; i++)
            {
                for(int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 d = a.transform.position - b.transform.position;
                    // Any two colliders closer than their radii summed touch here, even with no
                    // body on either. In Unity, a trigger message needs a Rigidbody2D on at least
                    // one collider of the pair.
                    if(a.gameObject == b.gameObject || Math.Sqrt(d.x * d.x + d.y * d.y) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Send(a.gameObject, message, b);
                    Send(b.gameObject, message, a);
                }
            }
            touching = now;
        }

        private static void Send(GameObject go, string message, Collider2D other)
        {
            foreach(var b in go.GetComponents<MonoBehaviour>())
            {
                if(Alive(go)) Call(b, message, other);
            }
        }

        private static bool Alive(GameObject go)
        {
            return !go.destroyed && go.activeInHierarchy;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if(!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = b.GetType().GetMethod(name, Flags);
            }
            if(method != null) Call(b, method, args);
        }

        internal static void Call(MonoBehaviour b, MethodInfo method, params object[] args)
        {
            Guard(b, () =>
            {
                method.Invoke(b, args);
                return true;
            });
        }

        /// <summary>
        /// An exception is logged with the object's name, and the step goes on.
        /// </summary>
        private static bool Guard(MonoBehaviour b, Func<bool> run)
        {
            try
            {
                return run();
            }
            catch(Exception e)
            {
                if(e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log("Exception in " + b.name + ": " + e.GetType().Name + ": " + e.Message);
                return false;
            }
        }

        internal static void Schedule(MonoBehaviour owner, float seconds, Action run)
        {
            timers.Add(new Timer { owner = owner, left = seconds, run = run });
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits one step, WaitForSeconds its seconds.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if(Guard(owner, routine.MoveNext))
            {
                var wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0 : wait.seconds, () => Resume(owner, routine));
            }
        }
    }
}
