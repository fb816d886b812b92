using System;
using UnityEngine;

namespace GartaLio.UI
{
    public interface IManager
    {
        /// <summary>
        /// The screen size that off-screen origins use: x its width, y its height.
        /// </summary>
        Vector2 Dimensions { get; }

        void AddOnDimensionsChange(Action aCallback);
    }
}
