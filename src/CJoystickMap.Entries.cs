/*
 * Serializable pairs that tie a CJoystick.Axis value to a number, a multiplier, a display name or
 * a sprite; CJoystickMap keeps arrays of them and searches them by axis.
 */
using System;
using GartaLio.ObmeLio;
using UnityEngine;

public partial class CJoystickMap
{
    [Serializable]
    public class AxisAssign
    {
        public CJoystick.Axis   axis;
        public int              button;
    }

    [Serializable]
    public class AxisMultiplier
    {
        public CJoystick.Axis   axis;
        public float            multiplier;
    }

    [Serializable]
    public class AxisName
    {
        public CJoystick.Axis   axis;
        public string           name;
    }

    [Serializable]
    public class AxisSprite
    {
        public CJoystick.Axis   axis;
        public Sprite           sprite;
    }
}
