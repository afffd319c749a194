// Stand-in for the GameAnalytics SDK (an analytics service): it writes each event.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    /// <summary>
    /// Each call only prints here; the SDK sends events to its service.
    /// </summary>
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("analytics: initialized");
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression)
        {
            Console.WriteLine("analytics: " + status + " " + progression);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression, int score)
        {
            Console.WriteLine("analytics: " + status + " " + progression + " " + score);
        }
    }
}
