// Replacement for the LgOctEngine library's LgJsonArray<T>: a JSON array read by index.
using System.Text.Json;

namespace LgOctEngine.CoreClasses
{
    public class LgJsonArray<T> : LgJsonNode
    {
        public int Count
        {
            get { return element.GetArrayLength(); }
        }

        public T this[int index]
        {
            get { return element[index].Deserialize<T>(Options); }
        }
    }
}
