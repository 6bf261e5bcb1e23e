// Stand-in for UnityEngine.Analytics (Unity Analytics): AnalyticsEvent. Each event is printed to the console, not sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult FirstInteraction(string actionId = null, IDictionary<string, object> eventData = null)
        {
            return Send("first_interaction", eventData, "action_id", actionId);
        }

        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null)
        {
            return Send("game_start", eventData, null, null);
        }

        public static AnalyticsResult GameOver(string levelName = null, IDictionary<string, object> eventData = null)
        {
            return Send("game_over", eventData, "level_name", levelName);
        }

        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            return Send(customEventName, eventData, null, null);
        }

        private static AnalyticsResult Send(string name, IDictionary<string, object> data, string key, object value)
        {
            var all = new List<string>();
            if (key != null && value != null) all.Add(key + "=" + value);
            if (data != null) all.AddRange(data.Select(kv => kv.Key + "=" + kv.Value));
            // Unlike Unity Analytics, nothing is sent; the event is only printed, and the result
            // is Ok every time.
            System.Console.WriteLine("[Analytics] " + name + (all.Count > 0 ? " " + string.Join(", ", all) : ""));
            return AnalyticsResult.Ok;
        }
    }
}
