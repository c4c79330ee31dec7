// Stand-in for the Spine runtime's ExposedList<T>: a list whose Items array is read directly.
namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];

        public void Add(T item)
        {
            System.Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }
    }
}
