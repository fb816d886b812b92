using UnityEngine;

namespace GartaLio.ObmeLio
{
    public class CInputControl : MonoBehaviour
    {
        /// <summary>
        /// Makes Xbox 360 pads read through XInput instead of the engine's input.
        /// </summary>
        public static bool useXInput;

        private void Update()
        {
            CXInput.Update();
        }
    }
}
