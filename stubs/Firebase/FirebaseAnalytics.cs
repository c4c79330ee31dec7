// Stand-in for the Firebase Analytics SDK: logs each event with Debug.Log; nothing is sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            Debug.Log("Firebase event " + name + ": " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("Firebase event " + name + ": " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase event " + name + ": " + string.Join<Parameter>(", ", parameters));
        }
    }
}
