// Stand-in for Unity's engine (not Unity's code): its math, random numbers, log, camera, 2D colliders and audio,
// with the members that the scripts call.
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Sin(float f) => (float)System.Math.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)(source.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }

        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // Set by Quit; the host ends its run on it.
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    // Found by the tag MainCamera, as in Unity.
    public class Camera : Component
    {
        public int pixelWidth;
        public int pixelHeight;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }
    }

    // A box of the given size around its object's position.
    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's base Collider2D has no size field; BoxCollider2D is the class that has one.
        /// </summary>
        public Vector3 size;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector3 point)
        {
            // Unlike Unity's physics query, this scans every active object's colliders on each
            // call and ignores z and rotation. A point exactly on an edge counts as inside.
            return GameObject.all.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components.OfType<Collider2D>())
                .Where(collider => System.Math.Abs(point.x - collider.transform.position.x) <= collider.size.x / 2
                    && System.Math.Abs(point.y - collider.transform.position.y) <= collider.size.y / 2)
                .ToArray();
        }
    }

    public class AudioClip
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
    }
}
