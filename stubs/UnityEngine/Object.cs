// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, ScriptableObject, Transform and the components the scripts use). Not Unity's
// code: only the members the project, its example and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object aLeft, Object aRight)
        {
            if (IsNull(aLeft) || IsNull(aRight))
            {
                return IsNull(aLeft) && IsNull(aRight);
            }

            return ReferenceEquals(aLeft, aRight);
        }

        public static bool operator !=(Object aLeft, Object aRight) => !(aLeft == aRight);
        public static implicit operator bool(Object aObject) => !IsNull(aObject);

        /// <summary>
        /// Takes effect at once here and leaves a GameObject's children alone, whereas Unity defers
        /// destruction to the end of the frame and also destroys child objects.
        /// </summary>
        public static void Destroy(Object aObject)
        {
            if (aObject is GameObject gameObject)
            {
                foreach (Component component in gameObject._components.ToArray())
                {
                    Destroy(component);
                }
            }
            else if (aObject is Component component)
            {
                component.gameObject._components.Remove(component);
            }

            aObject._destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.FindObjectOfType<T>();
        }

        private static bool IsNull(Object aObject) => ReferenceEquals(aObject, null) || aObject._destroyed;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();

        public GameObject(string aName)
        {
            name = aName;
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Adds the [RequireComponent] types first; a MonoBehaviour wakes at once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type aType) => _components.FirstOrDefault(aType.IsInstanceOfType);

        /// <summary>
        /// Activating wakes the MonoBehaviours added while the object was inactive.
        /// </summary>
        public void SetActive(bool aValue)
        {
            activeSelf = aValue;
            // Deactivating only clears the flag here, whereas Unity calls OnDisable on the
            // object's behaviours at once.
            if (aValue)
            {
                foreach (MonoBehaviour behaviour in _components.OfType<MonoBehaviour>().ToArray())
                {
                    Engine.Awake(behaviour);
                }
            }
        }

        private Component AddComponent(Type aType)
        {
            foreach (RequireComponent required in aType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }

            Component component = (Component)Activator.CreateInstance(aType);
            component.gameObject = this;
            // The name is copied when the component is added here, so renaming the GameObject
            // later leaves its components' names as they were; in Unity a component's name is its
            // GameObject's name.
            component.name = name;
            Engine.Deserialize(component);
            if (component is Transform newTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                if (transform != null)
                {
                    newTransform.TakePlaceOf(transform);
                    _components.Remove(transform);
                }
                transform = newTransform;
                _components.Insert(0, newTransform);
            }
            else
            {
                _components.Add(component);
            }

            if (component is MonoBehaviour behaviour)
            {
                Engine.Add(behaviour);
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                T component = current.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }

            return default(T);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool _awoken;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine to its first yield now; the engine resumes it once a frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator aRoutine)
        {
            Coroutine coroutine = new Coroutine(aRoutine);
            if (aRoutine.MoveNext())
            {
                _coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine aCoroutine) => _coroutines.Remove(aCoroutine);
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;

        internal Coroutine(IEnumerator aRoutine) => routine = aRoutine;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T));
            Engine.Deserialize(instance);
            return instance;
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Position and rotation are kept as given: no parent-child composition.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => _parent;

        public void SetParent(Transform aParent)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = aParent;
            if (aParent != null)
            {
                aParent._children.Add(this);
            }
        }

        /// <summary>
        /// A root transform reports 0 here and SetSiblingIndex ignores it, whereas Unity orders
        /// root objects among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent._children.IndexOf(this);

        public void SetSiblingIndex(int aIndex)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Insert(Math.Min(aIndex, _parent._children.Count), this);
            }
        }

        public void Rotate(Vector3 aEulers) => localRotation = localRotation * Quaternion.Euler(aEulers);
        public Vector3 TransformDirection(Vector3 aDirection) => rotation * aDirection;

        internal void TakePlaceOf(Transform aOld)
        {
            position = aOld.position;
            rotation = aOld.rotation;
            localScale = aOld.localScale;
            _parent = aOld._parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(aOld)] = this;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        /// <summary>
        /// For a canvas, its size on screen.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    /// <summary>
    /// Moves its transform by the motion; there are no colliders.
    /// </summary>
    public class CharacterController : Component
    {
        /// <summary>
        /// Returns nothing here; Unity's Move returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 aMotion) => transform.position += aMotion;
    }
}
