using UnityEngine;

namespace GartaLio.ObmeLio
{
    /// <summary>
    /// Reads a joystick through its CJoystickMap: a button binding is that button of the engine
    /// joystick, an axis binding the input axis "Joystick{number}Axis{axis}" times its multiplier.
    /// Joystick number 0 is any joystick, as in the engine's key codes.
    /// </summary>
    public class CJoystick
    {
        /// <summary>
        /// Numbered from 0 without gaps; CJoystickMap indexes arrays by these values.
        /// </summary>
        public enum Axis
        {
            A,
            B,
            X,
            Y,
            LeftBumper,
            RightBumper,
            Back,
            Start,
            LeftStickButton,
            RightStickButton,
            DPadUp,
            DPadDown,
            DPadLeft,
            DPadRight,
            LeftStickX,
            LeftStickY,
            RightStickX,
            RightStickY,
            LeftTrigger,
            RightTrigger,
        }

        private const int BUTTONS_PER_JOYSTICK = KeyCode.Joystick1Button0 - KeyCode.JoystickButton0;

        private CJoystickMap _map;
        private int _joystickNumber;

        public void SetMap(CJoystickMap aMap)
        {
            _map = aMap;
        }

        public void SetJoystickNumber(int aJoystickNumber)
        {
            _joystickNumber = aJoystickNumber;
        }

        public virtual bool GetButton(Axis aButton)
        {
            return Input.GetKey(GetKeyCode(aButton));
        }

        public virtual bool GetButtonDown(Axis aButton)
        {
            return Input.GetKeyDown(GetKeyCode(aButton));
        }

        public virtual bool GetButtonUp(Axis aButton)
        {
            return Input.GetKeyUp(GetKeyCode(aButton));
        }

        /// <summary>
        /// 0 when the axis is not bound.
        /// </summary>
        public virtual float GetAxis(Axis aAxis)
        {
            CJoystickMap map = GetMap();
            int axis = map.GetAxis(aAxis);
            if (axis < 0)
            {
                return 0;
            }

            return Input.GetAxis("Joystick" + _joystickNumber + "Axis" + axis) * map.GetAxisMultiplier(aAxis);
        }

        public virtual bool GetTrigger(Axis aAxis, float aThreshold = 1)
        {
            return GetAxis(aAxis) >= aThreshold;
        }

        /// <summary>
        /// A plain joystick does not vibrate.
        /// </summary>
        public virtual void Vibrate(float aValueLeft, float aValueRight)
        {
        }

        public virtual void VibrateMotor(int aMotor, float aIntensity, float aDecay, float aDelay)
        {
        }

        public virtual void VibrateMotor(int aMotor, CVibration aData)
        {
        }

        private CJoystickMap GetMap()
        {
            if (!_map.cached)
            {
                _map.CacheData();
            }
            return _map;
        }

        /// <summary>
        /// KeyCode.None, which is never held, when the button is not bound.
        /// </summary>
        private KeyCode GetKeyCode(Axis aButton)
        {
            int button = GetMap().GetButton(aButton);
            if (button < 0)
            {
                return KeyCode.None;
            }

            return KeyCode.JoystickButton0 + _joystickNumber * BUTTONS_PER_JOYSTICK + button;
        }
    }
}
