// A plain stand-in of the Unity engine: values, input, time and randomness.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        //Fields
        public float x, y, z;

        //Methods
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Exact comparison in this stub; Unity's == treats vectors that differ by a tiny amount as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);

        //Turns the direction of a toward b by the fraction t of the angle between them, and blends the lengths
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            Vector3 from = a.normalized, to = b.normalized;
            float cos = Math.Clamp(from.x * to.x + from.y * to.y + from.z * to.z, -1, 1);
            Vector3 across = (to - from * cos).normalized;
            if (across.magnitude == 0)
            {
                //Opposite directions turn about the up axis
                across = new Vector3(from.z, 0, -from.x).normalized;
            }
            float angle = MathF.Acos(cos) * t;
            return (from * MathF.Cos(angle) + across * MathF.Sin(angle)) * (a.magnitude + (b.magnitude - a.magnitude) * t);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// All components are zero here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        //Fields
        public float r, g, b, a;

        //Methods
        public static Color red => new Color { r = 1, a = 1 };

        /// <summary>
        /// Pure yellow here; Unity's Color.yellow has green 0.92 and blue 0.016.
        /// </summary>
        public static Color yellow => new Color { r = 1, g = 1, a = 1 };

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public struct LayerMask
    {
        //Fields
        public int value;

        //Methods
        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public enum KeyCode
    {
        E,
        W,
        A,
        S,
        D
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSeconds
    {
        //Fields
        internal readonly float seconds;

        //Methods
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        //A fixed step a frame
        public static float deltaTime => 0.02f;
    }

    //The keys the host holds
    public static class Input
    {
        //Methods
        public static bool GetKey(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        //Horizontal: D +1, A -1; Vertical: W +1, S -1
        public static float GetAxisRaw(string axisName)
        {
            // Any axis name other than Horizontal reads the W and S keys, whereas Unity throws for
            // an axis that is not set up.
            return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);
        }

        //No smoothing
        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }

        private static float Axis(KeyCode positive, KeyCode negative)
        {
            return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
        }
    }

    public static class Random
    {
        //Fields
        private static System.Random generator = new System.Random();

        //Methods
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        //Tells the host to end
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
