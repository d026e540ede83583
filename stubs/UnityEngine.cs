// A plain stand-in for Unity (UnityEngine and UnityEngine.UI), not the engine: only the members that
// the scripts in src/ call, and the player loop that example/ steps to run a scene frame by frame.
// Nothing is drawn; a sound that is played is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        /// <summary>
        /// The shortest rotation that turns fromDirection onto toDirection: its axis is their cross
        /// product, and (axis, 1 + cos) normalized holds half the angle between them.
        /// </summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 a = fromDirection * (1f / fromDirection.magnitude);
            Vector3 b = toDirection * (1f / toDirection.magnitude);
            Vector3 axis = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
            float w = 1f + a.x * b.x + a.y * b.y + a.z * b.z;
            if (w < 1e-6f)
            {
                // Opposite directions: half a turn about an axis at right angles to fromDirection.
                axis = MathF.Abs(a.x) > MathF.Abs(a.z) ? new Vector3(-a.y, a.x, 0f) : new Vector3(0f, -a.z, a.y);
                w = 0f;
            }
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z + w * w);
            return new Quaternion { x = axis.x / length, y = axis.y / length, z = axis.z / length, w = w / length };
        }
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit(); the host ends its loop on it.
        /// </summary>
        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
        }
    }

    public enum KeyCode
    {
        W,
        A,
        S,
        D,
        R,
        Space,
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// The host presses a key: GetKeyDown sees it during the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void ReleaseKeys()
        {
            keysDown.Clear();
        }
    }

    public class GameObject
    {
        public string name;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public T GetComponent<T>() where T : Component => components.Find(component => component is T) as T;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
            }
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;

        /// <summary>
        /// A child's position is its parent's position plus its localPosition.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public bool flipY;
        public int sortingOrder;
        public Vector2 size;
    }

    public class Sprite
    {
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Stands in for the sound device: prints the player and the clip.
        /// </summary>
        public void Play()
        {
            Console.WriteLine($"♪ {gameObject.name}: {clip.name}");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(routine);

        public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutine(routine);
    }

    /// <summary>
    /// The engine's player loop as one frame step that the host calls: Start once and then Update on
    /// every MonoBehaviour (private, so by reflection), the coroutines whose WaitForSeconds has passed,
    /// the tweens, and the keys pressed for that frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        // In the order they were started.
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static double time;

        /// <summary>
        /// A new scene starts with no objects, coroutines, tweens or keys left from an earlier one.
        /// </summary>
        public static void NewScene()
        {
            behaviours.Clear();
            started.Clear();
            coroutines.Clear();
            time = 0;
            DG.Tweening.DOTween.Clear();
            Input.ReleaseKeys();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.resumeAt <= time && coroutines.Contains(coroutine))
                {
                    Resume(coroutine);
                }
            }
            DG.Tweening.DOTween.Update(deltaTime);
            Input.ReleaseKeys();
        }

        /// <summary>
        /// As in Unity, a coroutine runs up to its first yield when it is started.
        /// </summary>
        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        /// <summary>
        /// A stopped coroutine is not resumed again, even later in the frame that stops it.
        /// </summary>
        internal static void StopCoroutine(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
        }

        static void Resume(Coroutine coroutine)
        {
            try
            {
                if (coroutine.routine.MoveNext())
                {
                    coroutine.resumeAt = time + ((WaitForSeconds)coroutine.routine.Current).seconds;
                    return;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
            }
            coroutines.Remove(coroutine);
        }

        // An exception from a script is printed and the frame goes on, as in Unity.
        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Console.WriteLine(exception.InnerException);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}
