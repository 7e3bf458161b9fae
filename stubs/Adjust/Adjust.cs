// Stand-in for the Adjust SDK (com.adjust.sdk): keeps and logs what is tracked. Not Adjust's code.
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public string eventToken;
        public double? revenue;
        public string currency;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }

    public class Adjust
    {
        // Every event tracked so far, in order (tests read and clear it).
        public static readonly List<AdjustEvent> Tracked = new List<AdjustEvent>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            Tracked.Add(adjustEvent);
            Debug.Log("Adjust.trackEvent " + adjustEvent.eventToken
                + (adjustEvent.revenue.HasValue ? " revenue " + adjustEvent.revenue.Value + " " + adjustEvent.currency : ""));
        }
    }
}
