// Stand-in for the maker's analytics service: logs each event and keeps it for tests.
using System.Collections.Generic;
using UnityEngine;

namespace Acme.Analytics
{
    public class AnalyticsManager
    {
        public readonly List<(string Name, Dictionary<string, object> Parameters)> Events = new();

        public void Event(string name, Dictionary<string, object> parameters = null)
        {
            Debug.Log("Analytics: " + name + (parameters == null ? "" : " " + string.Join(", ", parameters)));
            Events.Add((name, parameters));
        }
    }
}
