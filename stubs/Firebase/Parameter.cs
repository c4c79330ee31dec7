// Stand-in for the Firebase Analytics SDK's event Parameter: a name and a value.
namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly long value;

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }
}
