// Stand-in for the Unity engine's attributes, events and UI components that the scripts use
// (UnityEngine, UnityEngine.Events, UnityEngine.UI). Not Unity's code: only the members the
// project, its example and its tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string aTooltip) => tooltip = aTooltip;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type aRequiredComponent) => m_Type0 = aRequiredComponent;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction aCall) => _listeners.Add(aCall);

        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A click is onClick.Invoke().
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UnityEngine.Events.UnityEvent onClick { get; set; } = new UnityEngine.Events.UnityEvent();
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasScaler : MonoBehaviour
    {
    }
}
