namespace GartaLio.UI
{
    /// <summary>
    /// The screen side an off-screen translation comes from or goes to.
    /// </summary>
    public enum Direction
    {
        Up,
        Right,
        Bottom,
        Left,
    }
}
