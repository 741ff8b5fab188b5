// A stand-in for the Unity engine, not the engine: objects, components and behaviours, kept in the
// scenes that SceneManager loads.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components of the objects active in the hierarchy of the loaded scenes, in scene and object order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManager.Live().SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject?.name; } }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Calls the named method of this behaviour after the given seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            var method = GetType().GetMethod(methodName, Engine.Flags, null, System.Type.EmptyTypes, null);
            if(method == null)
            {
                Debug.Log("Invoke: " + GetType().Name + "." + methodName + " doesn't exist, so nothing is called.");
                return;
            }
            Engine.Schedule(this, time, () => Engine.Call(this, method));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Active itself and under active parents alone.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// An object made while a scene builds belongs to that scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            SceneManager.building?.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// The local position is the position relative to the parent; enumerating gives the children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// The position in the world stays as it was.
        /// </summary>
        public void SetParent(Transform parent)
        {
            var at = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = at;
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }
}
