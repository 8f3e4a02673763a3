// Stand-in for the analytics plug-in (analytics server): each event is printed.
using System;

namespace AtomAnalyticsSystem
{
    public static class AtomAnalytics
    {
        public static void SendCustomEvent(params string[] values) => Console.WriteLine("Analytics: " + string.Join(" | ", values));
    }
}
