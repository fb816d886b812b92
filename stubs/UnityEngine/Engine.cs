// Stand-in for the Unity engine's runtime: the frame loop, the serializer and the input that no
// Unity API exposes (Engine, Input.SetAxis and Input.SetKey), beside the engine's Time, Input,
// KeyCode, Debug and Gizmos. Not Unity's code: only the members the project, its example and its
// tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Runs one frame: sets the times, calls Start once and then Update on each live, awake
        /// MonoBehaviour of an active object, then resumes each running coroutine.
        /// </summary>
        public static void RunFrame(float aDeltaTime)
        {
            Time.deltaTime = aDeltaTime;
            Time.unscaledDeltaTime = aDeltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Live().Where(b => !b._started))
            {
                behaviour._started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                foreach (Coroutine coroutine in behaviour._coroutines.ToArray())
                {
                    if (behaviour._coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                    {
                        behaviour._coroutines.Remove(coroutine);
                    }
                }
            }
        }

        /// <summary>
        /// Sets a serialized field, as a scene or an asset file does before the object wakes.
        /// </summary>
        public static void SetField(Object aTarget, string aField, object aValue) => aTarget.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(aTarget, aValue);

        /// <summary>
        /// Destroys every object and releases all input, as loading an empty scene does.
        /// </summary>
        public static void Clear()
        {
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                Object.Destroy(behaviour.gameObject);
            }
            _behaviours.Clear();
            Input.Clear();
            Gizmos.draws.Clear();
        }

        internal static void Add(MonoBehaviour aBehaviour)
        {
            _behaviours.Add(aBehaviour);
            if (aBehaviour.gameObject.activeSelf)
            {
                Awake(aBehaviour);
            }
        }

        internal static void Awake(MonoBehaviour aBehaviour)
        {
            if (!aBehaviour._awoken && !aBehaviour._destroyed)
            {
                aBehaviour._awoken = true;
                Call(aBehaviour, "Awake");
            }
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            return _behaviours.OfType<T>().FirstOrDefault(b => !b._destroyed);
        }

        /// <summary>
        /// Gives serialized fields left null an empty array or a new instance of their
        /// [Serializable] class, as Unity's serializer does.
        /// </summary>
        internal static void Deserialize(object aTarget)
        {
            foreach (FieldInfo field in aTarget.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.GetValue(aTarget) != null
                    || type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                {
                    continue;
                }
                if (type.IsArray)
                {
                    field.SetValue(aTarget, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
                {
                    field.SetValue(aTarget, Activator.CreateInstance(type));
                }
            }
        }

        private static MonoBehaviour[] Live()
        {
            _behaviours.RemoveAll(b => b._destroyed);
            return _behaviours.Where(b => b._awoken && b.gameObject.activeSelf).ToArray();
        }

        private static void Call(MonoBehaviour aBehaviour, string aMessage)
        {
            for (Type type = aBehaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(aMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(aBehaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        JoystickButton0 = 330,
        Joystick1Button0 = 350,
    }

    /// <summary>
    /// Keys read during a frame are those held when it began; axes read as last set.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> _heldKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _frameKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _lastFrameKeys = new HashSet<KeyCode>();

        public static float GetAxis(string aAxisName) => _axes.TryGetValue(aAxisName, out float value) ? value : 0;
        public static bool GetKey(KeyCode aKey) => _frameKeys.Contains(aKey);
        public static bool GetKeyDown(KeyCode aKey) => _frameKeys.Contains(aKey) && !_lastFrameKeys.Contains(aKey);
        public static bool GetKeyUp(KeyCode aKey) => !_frameKeys.Contains(aKey) && _lastFrameKeys.Contains(aKey);

        /// <summary>
        /// Stand-in only: moves an input axis, as a stick or a mouse would.
        /// </summary>
        public static void SetAxis(string aAxisName, float aValue) => _axes[aAxisName] = aValue;

        /// <summary>
        /// Stand-in only: holds or releases a key from the next frame on.
        /// </summary>
        public static void SetKey(KeyCode aKey, bool aHeld)
        {
            if (aHeld)
            {
                _heldKeys.Add(aKey);
            }
            else
            {
                _heldKeys.Remove(aKey);
            }
        }

        internal static void NextFrame()
        {
            _lastFrameKeys = _frameKeys;
            _frameKeys = new HashSet<KeyCode>(_heldKeys);
        }

        internal static void Clear()
        {
            _axes.Clear();
            _heldKeys.Clear();
            _frameKeys.Clear();
            _lastFrameKeys.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object aMessage) => Console.WriteLine(aMessage);
        public static void LogWarning(object aMessage) => Console.WriteLine("Warning: " + aMessage);
        public static void LogError(object aMessage) => Console.WriteLine("Error: " + aMessage);
    }

    /// <summary>
    /// A gizmo as drawn: for a sphere, To holds its radius on each axis; for a line, its end; for a
    /// cube, its size.
    /// </summary>
    public record struct GizmoDraw(string Shape, Color Color, Matrix4x4 Matrix, Vector3 From, Vector3 To);

    /// <summary>
    /// Keeps each draw in draws so that it can be read back.
    /// </summary>
    public static class Gizmos
    {
        public static readonly List<GizmoDraw> draws = new List<GizmoDraw>();

        public static Color color { get; set; }

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawSphere(Vector3 aCenter, float aRadius) => Draw("Sphere", aCenter, Vector3.one * aRadius);
        public static void DrawWireSphere(Vector3 aCenter, float aRadius) => Draw("WireSphere", aCenter, Vector3.one * aRadius);
        public static void DrawLine(Vector3 aFrom, Vector3 aTo) => Draw("Line", aFrom, aTo);
        public static void DrawCube(Vector3 aCenter, Vector3 aSize) => Draw("Cube", aCenter, aSize);
        private static void Draw(string aShape, Vector3 aFrom, Vector3 aTo) => draws.Add(new GizmoDraw(aShape, color, matrix, aFrom, aTo));
    }
}
