/*
 * Reindents JSON text: System.Text.Json parses it into a node tree and writes it back indented.
 * Invalid text throws JsonException.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GartaLio
{
    public static class CPrettyJSON
    {
        /// <summary>
        /// The same JSON, indented.
        /// </summary>
        public static string FormatJson(string aJson)
        {
            return JsonNode.Parse(aJson).ToJsonString(new JsonSerializerOptions { WriteIndented = true });
        }
    }
}
