// A plain stand-in of the Unity engine: physics, agents, animation, sound, gizmos, UI and scenes.
// There is no speaker and no renderer: sounds, logs and gizmos are lines on standard error.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    //Moves by its velocity after FixedUpdate; a kinematic body stands still; no gravity
    public class Rigidbody : Component
    {
        //Fields
        public bool freezeRotation;
        public float drag;
        public bool isKinematic;
        [NonSerialized] private Vector3 velocity;
        [NonSerialized] private Vector3 acceleration;

        //Methods
        public void AddForce(Vector3 force, ForceMode mode)
        {
            acceleration = acceleration + force;
        }

        internal void Move()
        {
            velocity = isKinematic ? new Vector3() : (velocity + acceleration * Time.deltaTime) * (1 - drag * Time.deltaTime);
            transform.position = transform.position + velocity * Time.deltaTime;
            acceleration = new Vector3();
        }
    }

    //An axis-aligned box of the given size around its transform's position
    public class Collider : Component
    {
        //Fields
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        //Methods
        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position, reach = (size + other.size) * 0.5f;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        internal float Distance(Vector3 point)
        {
            Vector3 gap = point - transform.position;
            return new Vector3(Outside(gap.x, size.x), Outside(gap.y, size.y), Outside(gap.z, size.z)).magnitude;
        }

        private static float Outside(float gap, float size)
        {
            return Math.Max(Math.Abs(gap) - size / 2, 0);
        }
    }

    public static class Physics
    {
        //Methods
        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Engine.Colliders(layerMask).Any(c => c.Distance(position) <= radius);
        }

        //Looks for a box at a hundred steps along the segment
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Enumerable.Range(0, 101).Any(i => CheckSphere(origin + direction.normalized * (maxDistance * i / 100), 0, layerMask));
        }
    }

    //A table of named bools
    public class Animator : Component
    {
        //Fields
        [NonSerialized] private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        //Methods
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        //Fields
        public AudioClip clip;

        //Methods
        public void Play()
        {
            Console.Error.WriteLine("AudioSource.Play " + clip?.name + " on " + name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        //Fields
        public static Color color;

        //Methods
        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.Error.WriteLine("Gizmos.DrawWireSphere " + center + " radius " + radius + " " + color);
        }
    }
}

namespace UnityEngine.AI
{
    //Walks straight to its destination, no mesh
    public class NavMeshAgent : Component
    {
        //Fields
        public float speed;
        [NonSerialized] private Vector3? destination;

        //Methods
        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        internal void Move()
        {
            if (destination is Vector3 target)
            {
                Vector3 way = target - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //Takes effect at the end of the frame
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        //Fields
        private float amount;

        //Methods
        public float value { get => amount; set => amount = Math.Clamp(value, 0, 1); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
