// Stand-in for the Facebook SDK (Facebook.Unity): keeps and logs the app events. Not Facebook's code.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        // Every app event name logged so far, in order (tests read and clear it).
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add(logEvent);
            Debug.Log("FB.LogAppEvent " + logEvent);
        }
    }
}
