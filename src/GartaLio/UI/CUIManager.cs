/*
 * Tracks the size of the RectTransform it sits on and tells registered callbacks when that size
 * changes. Awake records the starting size, so no callback fires for it. Each Update compares
 * sizeDelta with the stored value, stores any new value and then invokes every callback.
 */
using System;
using UnityEngine;

namespace GartaLio.UI
{
    /// <summary>
    /// Sits on the canvas; its dimensions are the canvas size, checked each frame.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class CUIManager : MonoBehaviour, IManager
    {
        private RectTransform _transform;
        private Vector2 _dimensions;
        private Action _onDimensionsChange;

        public Vector2 Dimensions
        {
            get { return _dimensions; }
        }

        private void Awake()
        {
            _transform = transform as RectTransform;
            _dimensions = _transform.sizeDelta;
        }

        public void AddOnDimensionsChange(Action aCallback)
        {
            // Removing the callback before adding it keeps it registered once, however often it is
            // added.
            _onDimensionsChange -= aCallback;
            _onDimensionsChange += aCallback;
        }

        private void Update()
        {
            if (_transform.sizeDelta != _dimensions)
            {
                _dimensions = _transform.sizeDelta;
                if (_onDimensionsChange != null)
                {
                    _onDimensionsChange.Invoke();
                }
            }
        }
    }
}
