/*
 * ScriptableObject with controller assignment settings. Subclasses add Button fields, and each one
 * binds a set of joystick axes together with a set of keys.
 */
using System;
using UnityEngine;

namespace GartaLio.ObmeLio
{
    public class CControllerScheme : ScriptableObject
    {
        [Serializable]
        public class Button
        {
            public CJoystick.Axis[] axes;
            public KeyCode[]        keys;
        }

        public bool     automaticAssign;
        public string   defaultController;

        public CControllerScheme()
        {
        }

        /// <summary>
        /// Virtual, so a subclass override can reset its own fields along with these.
        /// </summary>
        public virtual void SetDefaults()
        {
            automaticAssign     = false;
            defaultController   = "NONE";
        }
    }
}
