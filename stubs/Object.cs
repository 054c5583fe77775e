// A plain stand-in of the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        //Methods
        public virtual string name { get; set; }

        //Removed with its children at the end of the frame
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed here, because a component fails the cast; Unity's
            // Destroy also removes single components.
            Engine.doomed.Add((GameObject)obj);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, position);
        }
    }

    public class Component : Object
    {
        //Methods
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        //Fields
        internal readonly HashSet<string> received = new HashSet<string>();

        //Methods

        //Runs the first step at once, the rest in the player loop
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine started = new Engine.Routine { owner = this, steps = routine };
            Engine.Resume(started);
            return started;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.routines.Remove((Engine.Routine)routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Engine.time + time });
        }
    }

    //A started coroutine
    public class Coroutine
    {
    }

    public class GameObject : Object
    {
        //Fields
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        //Methods
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        //Active objects only
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    //Positions are in world space: a parent does not move its children
    public class Transform : Component
    {
        //Fields
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Vector3 look = new Vector3(0, 0, 1);
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        //Methods
        public Vector3 forward
        {
            get => look;
            set
            {
                if (value.magnitude > 0)
                {
                    look = value.normalized;
                }
            }
        }

        //Cross product of up and forward
        public Vector3 right => new Vector3(look.z, 0, -look.x).normalized;

        /// <summary>
        /// Always straight up in this stub, whatever the facing; Unity's up turns with the
        /// rotation.
        /// </summary>
        public Vector3 up => new Vector3(0, 1, 0);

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

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            forward = target.position - position;
        }
    }
}
