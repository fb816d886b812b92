/*
 * Keeps the last two states of four XInput pads, and up to two timed vibrations per pad, in static
 * arrays that Update advances once a frame. Update moves each pad's state into the previous slot
 * before reading the new one, so the press and release queries compare this frame with the last.
 * Every query reads the stored arrays rather than the pad. VibrateMotor only stores a vibration;
 * it reaches the pad when Update runs UpdateMotors with the frame's delta time.
 */
using UnityEngine;
using XInputDotNetPure;

namespace GartaLio.ObmeLio
{
    /// <summary>
    /// Xbox 360 pads through XInput, read once a frame by Update so that presses and releases are
    /// against the previous frame's state.
    /// </summary>
    public static class CXInput
    {
        /// <summary>
        /// XInput addresses four pads, PlayerIndex One to Four, and each pad has a left and a right
        /// motor.
        /// </summary>
        private const int PLAYERS = 4;
        private const int MOTORS = 2;

        private static readonly GamePadState[] _states = new GamePadState[PLAYERS];
        private static readonly GamePadState[] _previousStates = new GamePadState[PLAYERS];
        /// <summary>
        /// A null slot is an idle motor; UpdateMotors counts a running CVibration down in place.
        /// </summary>
        private static readonly CVibration[,] _motors = new CVibration[PLAYERS, MOTORS];

        /// <summary>
        /// Advances one frame: reads every pad and applies the running motor vibrations.
        /// </summary>
        public static void Update()
        {
            for (int i = 0; i < PLAYERS; i++)
            {
                // The previous state must be saved before the new read. Otherwise GetButtonDown
                // and GetButtonUp would compare a state with itself and never be true.
                _previousStates[i] = _states[i];
                _states[i] = GamePad.GetState((PlayerIndex)i);
                UpdateMotors(i, Time.deltaTime);
            }
        }

        public static bool GetButton(PlayerIndex aPlayer, CJoystick.Axis aButton)
        {
            return IsPressed(_states[(int)aPlayer], aButton);
        }

        public static bool GetButtonDown(PlayerIndex aPlayer, CJoystick.Axis aButton)
        {
            // True when the button is held in this frame but not in the last. A press held over
            // two frames gives true, then false.
            return IsPressed(_states[(int)aPlayer], aButton) && !IsPressed(_previousStates[(int)aPlayer], aButton);
        }

        public static bool GetButtonUp(PlayerIndex aPlayer, CJoystick.Axis aButton)
        {
            return !IsPressed(_states[(int)aPlayer], aButton) && IsPressed(_previousStates[(int)aPlayer], aButton);
        }

        /// <summary>
        /// Sticks from -1 to 1, triggers from 0 to 1, buttons 1 when pressed.
        /// </summary>
        public static float GetAxis(PlayerIndex aPlayer, CJoystick.Axis aAxis)
        {
            GamePadState state = _states[(int)aPlayer];
            switch (aAxis)
            {
                case CJoystick.Axis.LeftStickX: return state.ThumbSticks.Left.X;
                case CJoystick.Axis.LeftStickY: return state.ThumbSticks.Left.Y;
                case CJoystick.Axis.RightStickX: return state.ThumbSticks.Right.X;
                case CJoystick.Axis.RightStickY: return state.ThumbSticks.Right.Y;
                case CJoystick.Axis.LeftTrigger: return state.Triggers.Left;
                case CJoystick.Axis.RightTrigger: return state.Triggers.Right;
                // Sticks and triggers return above, so any other axis is treated as a button and
                // reads as 1 or 0.
                default: return IsPressed(state, aAxis) ? 1 : 0;
            }
        }

        public static bool GetTrigger(PlayerIndex aPlayer, CJoystick.Axis aAxis, float aThreshold)
        {
            return GetAxis(aPlayer, aAxis) >= aThreshold;
        }

        /// <summary>
        /// This is sent at once, but while any motor runs for that player, the next Update
        /// overwrites it.
        /// </summary>
        public static void SetVibration(PlayerIndex aPlayer, float aLeft, float aRight)
        {
            GamePad.SetVibration(aPlayer, aLeft, aRight);
        }

        /// <summary>
        /// Motor 0 is the left one and 1 the right one; a new vibration replaces the running one.
        /// </summary>
        public static void VibrateMotor(PlayerIndex aPlayer, int aMotor, float aIntensity, float aDecay, float aDelay)
        {
            // A motor index outside 0 and 1 throws IndexOutOfRangeException.
            _motors[(int)aPlayer, aMotor] = new CVibration { intensity = aIntensity, decay = aDecay, delay = aDelay };
        }

        public static void VibrateMotor(PlayerIndex aPlayer, int aMotor, CVibration aData)
        {
            // The fields are copied into a new CVibration, so the countdown never alters the
            // caller's object.
            VibrateMotor(aPlayer, aMotor, aData.intensity, aData.decay, aData.delay);
        }

        /// <summary>
        /// While a motor runs, the pad gets each motor's value; a faded motor gives 0 once and stops.
        /// </summary>
        private static void UpdateMotors(int aPlayer, float aDeltaTime)
        {
            // Entries start at 0, so a motor that is idle or still waiting out its delay sends 0.
            float[] values = new float[MOTORS];
            bool running = false;
            for (int motor = 0; motor < MOTORS; motor++)
            {
                CVibration vibration = _motors[aPlayer, motor];
                if (vibration == null)
                {
                    continue;
                }

                running = true;
                // Example with delay 0.1, intensity 1 and decay 2 at 0.1 s frames: the first frame
                // uses up the delay and sends 0. The next frame sends 1 and leaves 0.8, and later
                // frames send 0.8, 0.6, 0.4 and 0.2. Once intensity is no longer above 0, the slot
                // is cleared.
                if (vibration.delay > 0)
                {
                    vibration.delay -= aDeltaTime;
                }
                else if (vibration.intensity > 0)
                {
                    values[motor] = vibration.intensity;
                    vibration.intensity -= vibration.decay * aDeltaTime;
                }
                else
                {
                    // The clearing frame still counts as running, so the pad gets this motor's 0
                    // once before updates stop.
                    _motors[aPlayer, motor] = null;
                }
            }

            // When no motor slot is set, the pad is left alone, so values sent by SetVibration
            // stay in place.
            if (running)
            {
                GamePad.SetVibration((PlayerIndex)aPlayer, values[0], values[1]);
            }
        }

        private static bool IsPressed(GamePadState aState, CJoystick.Axis aButton)
        {
            ButtonState button;
            switch (aButton)
            {
                case CJoystick.Axis.A: button = aState.Buttons.A; break;
                case CJoystick.Axis.B: button = aState.Buttons.B; break;
                case CJoystick.Axis.X: button = aState.Buttons.X; break;
                case CJoystick.Axis.Y: button = aState.Buttons.Y; break;
                case CJoystick.Axis.LeftBumper: button = aState.Buttons.LeftShoulder; break;
                case CJoystick.Axis.RightBumper: button = aState.Buttons.RightShoulder; break;
                case CJoystick.Axis.Back: button = aState.Buttons.Back; break;
                case CJoystick.Axis.Start: button = aState.Buttons.Start; break;
                case CJoystick.Axis.LeftStickButton: button = aState.Buttons.LeftStick; break;
                case CJoystick.Axis.RightStickButton: button = aState.Buttons.RightStick; break;
                case CJoystick.Axis.DPadUp: button = aState.DPad.Up; break;
                case CJoystick.Axis.DPadDown: button = aState.DPad.Down; break;
                case CJoystick.Axis.DPadLeft: button = aState.DPad.Left; break;
                case CJoystick.Axis.DPadRight: button = aState.DPad.Right; break;
                default: return false;
            }
            return button == ButtonState.Pressed;
        }
    }
}
