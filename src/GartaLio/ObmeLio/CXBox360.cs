/*
 * Xbox 360 pad that reads through XInput when CInputControl.useXInput is set and falls back to the
 * CJoystick base behaviour otherwise. Every query checks the flag on each call, so a change at
 * runtime applies to the next read. Each call passes the stored player index to CXInput; until
 * SetPlayerIndex runs, that index is the enum's zero value.
 */
using GartaLio.ObmeLio;
using XInputDotNetPure;

namespace GartaLio.ObmeLio
{
    public class CXBox360 : CJoystick
    {
        private PlayerIndex _playerIndex;

        public void SetPlayerIndex(int aIndex)
        {
            // Casts the integer straight to PlayerIndex.
            _playerIndex = (PlayerIndex)aIndex;
        }

        public override bool GetButton(Axis aButton)
        {
            if(CInputControl.useXInput)
            {
                return CXInput.GetButton(_playerIndex, aButton);
            }

            return base.GetButton(aButton);
        }

        public override bool GetButtonDown(Axis aButton)
        {
            if (CInputControl.useXInput)
            {
                return CXInput.GetButtonDown(_playerIndex, aButton);
            }

            return base.GetButtonDown(aButton);
        }

        public override bool GetButtonUp(Axis aButton)
        {
            if (CInputControl.useXInput)
            {
                return CXInput.GetButtonUp(_playerIndex, aButton);
            }

            return base.GetButtonUp(aButton);
        }

        public override float GetAxis(Axis aAxis)
        {
            if (CInputControl.useXInput)
            {
                return CXInput.GetAxis(_playerIndex, aAxis);
            }

            return base.GetAxis(aAxis);
        }

        /// <summary>
        /// The threshold, which defaults to 1, passes unchanged to whichever path runs.
        /// </summary>
        public override bool GetTrigger(Axis aAxis, float aThreshold = 1)
        {
            if (CInputControl.useXInput)
            {
                return CXInput.GetTrigger(_playerIndex, aAxis, aThreshold);
            }

            return base.GetTrigger(aAxis, aThreshold);
        }

        /// <summary>
        /// Without XInput, vibration does nothing, because unlike the input queries there is no
        /// base fallback.
        /// </summary>
        public override void Vibrate(float aValueLeft, float aValueRight)
        {
            if (CInputControl.useXInput)
            {
                CXInput.SetVibration(_playerIndex, aValueLeft, aValueRight);
            }
        }

        public override void VibrateMotor(int aMotor, float aIntensity, float aDecay, float aDelay)
        {
            if (CInputControl.useXInput)
            {
                CXInput.VibrateMotor(_playerIndex, aMotor, aIntensity, aDecay, aDelay);
            }
        }

        /// <summary>
        /// Follows the same XInput-only rule, taking the motor settings from a CVibration.
        /// </summary>
        public override void VibrateMotor(int aMotor, CVibration aData)
        {
            if (CInputControl.useXInput)
            {
                CXInput.VibrateMotor(_playerIndex, aMotor, aData);
            }
        }
    }
}
