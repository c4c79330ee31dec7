// Replacement for the LgOctEngine library's LgJsonNode: a parsed JSON value; the parsing is System.Text.Json's.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LgOctEngine.CoreClasses
{
    public class LgJsonNode
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowReadingFromString };

        internal JsonElement element;

        public static T CreateFromJsonString<T>(string jsonString) where T : LgJsonNode, new()
        {
            T node = new T();
            node.element = JsonSerializer.Deserialize<JsonElement>(jsonString);
            return node;
        }
    }
}
