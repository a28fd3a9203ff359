// Stand-in for the analytics service's client: Initialize only; it sends nothing.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() { }
    }
}
