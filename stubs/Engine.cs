// A plain stand-in of the Unity engine: the player loop that the host runs, one call a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        //Fields

        //One builder a scene index, registered by the host
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int loadedScene = -1;
        public static bool quit;
        //The keys the host holds
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int sceneToLoad = -1;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        //A coroutine, or an Invoke when it has a method
        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public double due;
            public int frame;
        }

        //Methods

        //Game time in seconds
        public static double time => frameCount * 0.02;

        //Removes every object and runs the scene's builder
        public static void Load(int index)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            sceneToLoad = -1;
            loadedScene = index;
            scenes[index]();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime) && !quit; frame++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Once(Behaviours(), "Awake");
            Once(Behaviours(), "Start");
            Broadcast("FixedUpdate");
            foreach (GameObject o in Active())
            {
                o.GetComponent<Rigidbody>()?.Move();
                o.GetComponent<NavMeshAgent>()?.Move();
            }
            Triggers();
            Broadcast("Update");
            Routines();
            frameCount++;
            doomed.ForEach(o => o.transform.parent = null);
            doomed.ForEach(Remove);
            doomed.Clear();
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        //Awake and Start come once to each behaviour on an active object
        private static void Once(IEnumerable<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy && b.received.Add(message)).ToList())
            {
                Send(behaviour, message);
            }
        }

        //Sends a message to every active behaviour
        public static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                Send(behaviour, message);
            }
        }

        private static List<GameObject> Active()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        //Messages are found by name, private ones too
        private static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Active().Where(o => (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider>());
        }

        //Enter, Stay and Exit for each pair of a trigger and a collider where one object has a Rigidbody;
        //a pair also parts when one of them is removed or deactivated
        private static void Triggers()
        {
            List<Collider> colliders = Colliders(~0).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                SendBoth(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
            {
                SendBoth(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        //Only to objects that are still active
        private static void SendBoth(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) }.Where(p => p.Item1.gameObject.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(behaviour, message, other);
                }
            }
        }

        //Resumes the coroutines and runs the Invokes that are due; both stop with their object
        private static void Routines()
        {
            Routine[] waiting = routines.ToArray();
            routines.Clear();
            foreach (Routine routine in waiting.Where(r => r.owner.gameObject.activeInHierarchy))
            {
                if (routine.frame > frameCount || time < routine.due - 1e-6)
                {
                    routines.Add(routine);
                }
                else if (routine.steps == null)
                {
                    Send(routine.owner, routine.method);
                }
                else
                {
                    Resume(routine);
                }
            }
        }

        //Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game time
        internal static void Resume(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.frame = frameCount + 1;
                routine.due = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                routines.Add(routine);
            }
        }

        //Removes an object with its children
        private static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.transform.children.ForEach(child => Remove(child.gameObject));
        }

        //Copies the object and its children; fields that point into the original point into the copy
        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object mapped) ? mapped : value);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            Once(copies.Values.OfType<MonoBehaviour>(), "Awake");
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.Add(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }
}
