// Replacement for the LgOctEngine library's LgJsonDictionary: a JSON object read by key.
using System.Text.Json;

namespace LgOctEngine.CoreClasses
{
    public class LgJsonDictionary : LgJsonNode
    {
        public T GetValue<T>(string key, T defaultValue)
        {
            JsonElement value;
            if (!element.TryGetProperty(key, out value))
            {
                return defaultValue;
            }
            return value.Deserialize<T>(Options);
        }

        public T GetNode<T>(string key) where T : LgJsonNode, new()
        {
            JsonElement value;
            if (!element.TryGetProperty(key, out value))
            {
                return null;
            }
            T node = new T();
            node.element = value;
            return node;
        }
    }
}
