/*
 * Lists four UI animation kinds, with values 0 to 3 in the order declared.
 */
namespace GartaLio.UI
{
    public enum AnimType
    {
        Translate,
        Rotate,
        Scale,
        Fade,
    }
}
