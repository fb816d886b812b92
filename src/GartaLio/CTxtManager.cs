/*
 * Writes text to a file, replacing any file already at that path.
 */
using System.IO;

namespace GartaLio
{
    public static class CTxtManager
    {
        public static void Write(string aPath, string aText)
        {
            File.WriteAllText(aPath, aText);
        }
    }
}
