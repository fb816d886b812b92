using System.IO;
using System.Text.Json;

namespace GartaLio
{
    public static class CJSonReader
    {
        /// <summary>
        /// The file parsed, or null when it is missing or does not parse.
        /// </summary>
        public static SimpleJSON.JSONNode Load(string aPath)
        {
            if (!File.Exists(aPath))
            {
                return null;
            }

            try
            {
                return SimpleJSON.JSON.Parse(File.ReadAllText(aPath));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
