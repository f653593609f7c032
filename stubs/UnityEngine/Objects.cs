// A stand-in for the Unity engine: objects, their components and the scripts' base class.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for what has been destroyed, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj)
        {
            // Takes effect at once and leaves child objects alive; Unity destroys at the end of
            // the frame and takes the children with it.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }

        // A new object in the scene with copies of the original's components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            // Child objects are not copied, and MemberwiseClone shares reference-typed fields with
            // the original, whereas Unity clones the hierarchy and its serialized data.
            foreach (var component in original.components.Where(component => component is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.Attach(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Sets the flag only, with no OnEnable or OnDisable calls, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.activeSelf && g.tag == tag);

        // Calls methodName on every script of this object that has it: the host delivers the
        // physics engine's messages (OnTriggerEnter2D, OnCollisionStay2D ...) this way.
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // Holds the world position; a transform that moves carries its children with it.
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                children.ForEach(child => child.position += delta);
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        public static void print(object message) => Debug.Log(message);
    }
}
