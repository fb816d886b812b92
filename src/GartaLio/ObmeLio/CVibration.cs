using System;

namespace GartaLio.ObmeLio
{
    /// <summary>
    /// A motor's vibration: it starts after delay seconds at intensity and fades by decay a second.
    /// </summary>
    [Serializable]
    public class CVibration
    {
        public float intensity;
        public float decay;
        public float delay;
    }
}
