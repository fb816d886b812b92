// Stand-in for the XInputDotNetPure pad library (a device). Not the library's code: a pad's state is
// what the example or a test sets on it, and the last vibration set on a pad can be read back.
namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four,
    }

    public enum ButtonState
    {
        Released,
        Pressed,
    }

    public struct GamePadButtons
    {
        public ButtonState A, B, X, Y, LeftShoulder, RightShoulder, Back, Start, LeftStick, RightStick;
    }

    public struct GamePadDPad
    {
        public ButtonState Up, Down, Left, Right;
    }

    public struct GamePadThumbSticks
    {
        public StickValue Left, Right;

        public struct StickValue
        {
            public float X, Y;
        }
    }

    public struct GamePadTriggers
    {
        public float Left, Right;
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons;
        public GamePadDPad DPad;
        public GamePadThumbSticks ThumbSticks;
        public GamePadTriggers Triggers;
    }

    public static class GamePad
    {
        private static readonly GamePadState[] _states = new GamePadState[4];
        private static readonly float[,] _vibrations = new float[4, 2];

        public static GamePadState GetState(PlayerIndex aPlayerIndex) => _states[(int)aPlayerIndex];

        public static void SetVibration(PlayerIndex aPlayerIndex, float aLeftMotor, float aRightMotor)
        {
            _vibrations[(int)aPlayerIndex, 0] = aLeftMotor;
            _vibrations[(int)aPlayerIndex, 1] = aRightMotor;
        }

        /// <summary>
        /// Stand-in only: what the pad reports from now on.
        /// </summary>
        public static void SetState(PlayerIndex aPlayerIndex, GamePadState aState) => _states[(int)aPlayerIndex] = aState;

        /// <summary>
        /// Stand-in only: the last vibration set on a motor, 0 left and 1 right.
        /// </summary>
        public static float GetVibration(PlayerIndex aPlayerIndex, int aMotor) => _vibrations[(int)aPlayerIndex, aMotor];
    }
}
